/*
 * Reads and replaces fertilizer rows (Duengemittel) in a SQLite database through the command that
 * the base class's CreateConnection passes to each lambda. Save empties the table and writes the
 * given list back row by row. The three readers map the columns DuengemittelId, Nummer and
 * Bezeichnung by position onto new Duengemittel objects. GetAllByBookingId reaches the rows
 * through the BuchungDuengemittel link table, GetAll reads the whole table and GetById looks up
 * one id.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System.Collections.Generic;
using System.Data;


namespace GalriRo.Repositories
{
    class SQLiteFertilizersRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IFertilizersRepository
    {
        /// <summary>
        /// Each item must be a Duengemittel. All casts run before CreateConnection, so an item of
        /// another type throws InvalidCastException before any row is deleted.
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            List<Duengemittel> fertilizers = new List<Duengemittel>();

            foreach (IBaseEntity item in list)
                fertilizers.Add((Duengemittel)item);

            CreateConnection(command =>
            {
                // Deleting first leaves the table holding only the rows of the given list, and an
                // empty list leaves it empty.
                command.CommandText = "DELETE FROM Duengemittel";
                command.ExecuteNonQuery();

                // With Insert or Replace, two list entries sharing a DuengemittelId leave only the
                // later one, because the second insert replaces the first.
                command.CommandText = "Insert or Replace into Duengemittel (DuengemittelId, " +
                    "Nummer, Bezeichnung) values (@DuengemittelId, @Nummer, @Bezeichnung)";
                // The parameters are added once and only their values change per fertilizer, so
                // one command text serves every insert.
                command.Parameters.Add("@DuengemittelId", DbType.Int32);
                command.Parameters.Add("@Nummer", DbType.Int32);
                command.Parameters.Add("@Bezeichnung", DbType.String);

                foreach (Duengemittel fertilizer in fertilizers)
                {
                    command.Parameters["@DuengemittelId"].Value = fertilizer.Id;
                    command.Parameters["@Nummer"].Value = fertilizer.Nummer;
                    command.Parameters["@Bezeichnung"].Value = fertilizer.Bezeichnung;

                    command.ExecuteNonQuery();
                }
            });
        }

        public List<Duengemittel> GetAllByBookingId(int bookingId)
        {
            List<Duengemittel> fertilizers = new List<Duengemittel>();

            CreateConnection(command =>
            {
                // The join returns one row per link row in BuchungDuengemittel. A fertilizer
                // linked twice to the same booking appears twice, and a booking with no links
                // gives an empty list.
                command.CommandText = @"
                    SELECT 
                       [Duengemittel].[DuengemittelId], 
                       [Duengemittel].[Nummer], 
                       [Duengemittel].[Bezeichnung]
                    FROM 
                        [BuchungDuengemittel]
                    JOIN 
                        [Duengemittel]
                    ON 
                        [BuchungDuengemittel].[DuengemittelId] = [Duengemittel].[DuengemittelId]
                    WHERE 
                    [BuchungDuengemittel].[BuchungId] = @bookingId;";

                command.Parameters.Add("@bookingId", DbType.Int32);
                command.Parameters["@bookingId"].Value = bookingId;
                using (SqliteDataReader reader = command.ExecuteReader())
                {

                    while (reader.Read())
                    {
                        Duengemittel fertilizer = new Duengemittel();
                        // The ordinals 0, 1 and 2 follow the SELECT column order, so reordering
                        // the columns needs the same change here.
                        fertilizer.Id = reader.GetInt32(0);
                        fertilizer.Nummer = reader.GetInt32(1);
                        fertilizer.Bezeichnung = reader.GetString(2);


                        fertilizers.Add(fertilizer);
                    }
                }
            });

            return fertilizers;
        }

        public List<Duengemittel> GetAll()
        {
            List<Duengemittel> fertilizers = new List<Duengemittel>();

            CreateConnection(command =>
            {
                // There is no ORDER BY, so callers get the rows in whatever order SQLite returns
                // them.
                command.CommandText = @"
                    SELECT 
                       [Duengemittel].[DuengemittelId], 
                       [Duengemittel].[Nummer], 
                       [Duengemittel].[Bezeichnung]
                    FROM 
                        [Duengemittel]
                    ";

                using (SqliteDataReader reader = command.ExecuteReader())
                {

                    while (reader.Read())
                    {
                        Duengemittel fertilizer = new Duengemittel();
                        fertilizer.Id = reader.GetInt32(0);
                        fertilizer.Nummer = reader.GetInt32(1);
                        fertilizer.Bezeichnung = reader.GetString(2);


                        fertilizers.Add(fertilizer);
                    }
                }
            });

            return fertilizers;
        }


        /// <summary>
        /// Holt das Düngemittel anhand der Id.
        /// </summary>
        /// <param name="fertilizerId">Id des gesuchten Düngemittels.</param>
        /// <returns></returns>
        public Duengemittel GetById(int fertilizerId)
        {
            // Created before the query so that an unmatched id returns this object with default
            // values instead of null.
            Duengemittel fertilizer = new Duengemittel();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                       [Duengemittel].[DuengemittelId], 
                       [Duengemittel].[Nummer], 
                       [Duengemittel].[Bezeichnung]
                    FROM 
                        [Duengemittel]
                    WHERE 
                        [Duengemittel].[DuengemittelId] = @fertilizerId;";

                command.Parameters.Add("fertilizerId", DbType.Int32).Value = fertilizerId;

                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    // If more than one row matched, the values of the last row read would remain.
                    while (reader.Read())
                    {
                        fertilizer.Id = reader.GetInt32(0);
                        fertilizer.Nummer = reader.GetInt32(1);
                        fertilizer.Bezeichnung = reader.GetString(2);
                    }
                }
            });

            return fertilizer;
        }
    }
}
