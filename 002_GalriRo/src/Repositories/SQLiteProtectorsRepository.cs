using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using GalriRo.DataStructures;

/*
 * File purpose: Give direct access to pestisides in the database
 */

namespace GalriRo.Repositories
{
    /// <summary>
    /// Reads and writes the Pflanzenschutzmittel table, whose columns are used in the order Id,
    /// Nummer, Bezeichnung.
    /// </summary>
    public class SQLiteProtectorsRepository : SQLiteRepositoryBase, IProtectorsRepository, IRepository<IBaseEntity>
    {
        /// <summary>
        /// Returns the pestisider <see cref="Pflanzenschutzmittel"/> with the given id
        /// </summary>
        /// <param name="id">Pestisides identification attribute</param>
        /// <returns>Returns the pestisides with the given id</returns>
        public Pflanzenschutzmittel GetProtectorById(long id)
        {
            // The instance is created before the query runs, so its fields keep their defaults
            // unless the reader delivers a row.
            var protector = new Pflanzenschutzmittel();

            CreateConnection(command =>
            {
                command.CommandText = "select Id, Nummer, Bezeichnung from [Pflanzenschutzmittel] where [Id] = @id;";
                // The long id is bound as DbType.Int32.
                command.Parameters.Add("@id", DbType.Int32).Value = id;
                using (var reader = command.ExecuteReader())
                {
                    // Without a matching row the getters are not run and the defaults stay.
                    if (!reader.Read())
                        return;
                    // The column ordinals 0 to 2 follow the order of the select list.
                    protector.Id = reader.GetInt32(0);
                    protector.Nummer = reader.GetInt32(1);
                    protector.Bezeichnung = reader.GetString(2);
                }
            });

            return protector;
        }

        /// <summary>
        /// Returns all pestisides inside the repository
        /// </summary>
        /// <returns>List of pestisides</returns>
        public List<Pflanzenschutzmittel> GetProtectors()
        {
            var protectors = new List<Pflanzenschutzmittel>();

            CreateConnection(command =>
            {
                // The result is sorted by Bezeichnung, so callers receive the list alphabetically.
                command.CommandText = "select Id, Nummer, Bezeichnung from [Pflanzenschutzmittel] order by Bezeichnung";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var protector = new Pflanzenschutzmittel();
                        protector.Id = reader.GetInt32(0);
                        protector.Nummer = reader.GetInt32(1);
                        protector.Bezeichnung = reader.GetString(2);
                        protectors.Add(protector);
                    }
                }
            });

            return protectors;
        }

        /// <summary>
        /// Insert or replaces the pestisides inside the repository
        /// </summary>
        /// <param name="protector">Pestisides to insert or replace</param>
        public void InsertProtector(Pflanzenschutzmittel protector)
        {
            CreateConnection(command =>
            {
                // The insert names no columns, so its values must match the table's column order:
                // id, number, then title.
                command.CommandText = "insert or replace into [Pflanzenschutzmittel] values(@id,@number,@title);";
                command.Parameters.Add("@id", DbType.Int32).Value = protector.Id;
                command.Parameters.Add("@number", DbType.Int32).Value = protector.Nummer;
                command.Parameters.Add("@title", DbType.String).Value = protector.Bezeichnung;
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Saves the given list of pestisides <see cref="Pflanzenschutzmittel"/> to the database
        /// </summary>
        /// <param name="protectors">List of pestisides</param>
        public void Save(IList<IBaseEntity> protectors)
        {
            // Replaces the whole table with the given list; an empty list leaves the table empty.
            CreateConnection(command =>
            {
                // The delete runs before the inserts on the same command, so only the rows of this
                // call remain afterwards.
                command.CommandText = "DELETE FROM Pflanzenschutzmittel";
                command.ExecuteNonQuery();
                command.CommandText = "insert or replace into [Pflanzenschutzmittel] values(@id,@number,@title);";
                command.Parameters.Add("@id", DbType.Int32);
                command.Parameters.Add("@number", DbType.Int32);
                command.Parameters.Add("@title", DbType.String);
                // The foreach casts every element to Pflanzenschutzmittel, so the list must hold
                // only that type.
                foreach (Pflanzenschutzmittel protector in protectors)
                {
                    command.Parameters["@id"].Value = protector.Id;
                    command.Parameters["@number"].Value = protector.Nummer;
                    command.Parameters["@title"].Value = protector.Bezeichnung;
                    command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>
        /// Gets all pestisides with the given booking id
        /// </summary>
        /// <param name="bookingId">Booking identification attribute</param>
        /// <returns>List of pestisides with the given booking id</returns>
        public List<Pflanzenschutzmittel> GetAllByBookingId(int bookingId)
        {
            var protectors = new List<Pflanzenschutzmittel>();

            CreateConnection(command =>
            {
                // Only products linked to the booking through BuchungPflanzenschutzmittel are
                // returned; a product linked twice appears twice.
                command.CommandText = "select Id, Nummer, Bezeichnung from [Pflanzenschutzmittel] join [BuchungPflanzenschutzmittel] on [Pflanzenschutzmittel].[Id] = [BuchungPflanzenschutzmittel].[PflanzenschutzmittelId] where [BuchungPflanzenschutzmittel].[BuchungId] = @bookingId";
                command.Parameters.Add("@bookingId", DbType.Int32);
                command.Parameters["@bookingId"].Value = bookingId;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var protector = new Pflanzenschutzmittel();
                        protector.Id = reader.GetInt32(0);
                        protector.Nummer = reader.GetInt32(1);
                        protector.Bezeichnung = reader.GetString(2);
                        protectors.Add(protector);
                    }
                }
            });

            return protectors;
        }
    }
}
