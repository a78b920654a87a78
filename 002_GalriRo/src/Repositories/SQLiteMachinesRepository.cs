/*
 * Reads and replaces machine rows in the Maschinen table through the Mono.Data.Sqlite command that
 * CreateConnection from the base class hands to each lambda. Every method runs its SQL inside that
 * callback, so each method uses the base class's connection and transaction handling. Outside a
 * permanent connection each call is committed and closed on its own, and an exception inside the
 * callback rolls that call back. The read methods build new Maschine objects from columns 0 to 2,
 * in the order MaschineId, Nummer, Bezeichnung.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace GalriRo.Repositories
{
    internal class SQLiteMachinesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IMachinesRepository
    {
        /// <summary>
        /// Each Save clears this list, adds its items, and the table is rewritten from the list.
        /// </summary>
        IList<Maschine> _machines = new List<Maschine>();

        /// <summary>
        /// Replaces the whole table with the given list. The casts run before any SQL, so a list
        /// holding anything other than Maschine throws InvalidCastException and leaves the table
        /// untouched. An empty list just clears the table.
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            _machines.Clear();
            foreach (var item in list)
            {
                _machines.Add((Maschine)item);
            }

            CreateConnection(command =>
            {
                // The delete and the inserts share one transaction, so if an insert fails
                // CreateConnection rolls back and the old rows come back.
                command.CommandText =
                        @"DELETE FROM Maschinen"
                        ;

                command.ExecuteNonQuery();

                command.CommandText =
                    @"Insert or Replace into Maschinen (MaschineId, Nummer, Bezeichnung) values (@MaschineId, @Nummer, @Bezeichnung)";
                // The parameters are added once and only their values change per row, which lets
                // one command run for every machine.
                command.Parameters.Add("@MaschineId", DbType.Int32);
                command.Parameters.Add("@Nummer", DbType.Int32);
                command.Parameters.Add("@Bezeichnung", DbType.String);

                foreach (Maschine maschine in _machines)
                {
                    command.Parameters["@MaschineId"].Value = maschine.Id;
                    command.Parameters["@Nummer"].Value = maschine.Nummer;
                    command.Parameters["@Bezeichnung"].Value = maschine.Bezeichnung;

                    command.ExecuteNonQuery();
                }
            }
                        );
        }


        /// <summary>
        /// Returns all machines sorted by Bezeichnung. An empty table gives an empty list, never
        /// null.
        /// </summary>
        public List<Maschine> GetAll()
        {
            List<Maschine> machines = new List<Maschine>();


            CreateConnection(command =>
            {
                command.CommandText =
                    @"
                    SELECT 
                        MaschineId, 
                        Nummer, 
                        Bezeichnung 
                    FROM 
                        Maschinen 
                    ORDER BY 
                        Bezeichnung";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        Maschine maschine = new Maschine();
                        maschine.Id = reader.GetInt32(0);
                        maschine.Nummer = reader.GetInt32(1);
                        maschine.Bezeichnung = reader.GetString(2);
                        machines.Add(maschine);
                    }
                }
            }
                            );


            return machines;
        }

        /// <summary>
        /// Returns the machines linked to one booking through BuchungMaschinen. There is no ORDER
        /// BY, so the order is whatever SQLite returns, and a machine linked twice to the same
        /// booking appears twice.
        /// </summary>
        public List<Maschine> GetAllByBookingId(int bookingId)
        {
            List<Maschine> machines = new List<Maschine>();


            CreateConnection(command =>
            {
                command.CommandText =
                    @"
                    SELECT 
                       [Maschinen].[MaschineId], 
                       [Maschinen].[Nummer], 
                       [Maschinen].[Bezeichnung]
                    FROM 
                        [BuchungMaschinen]
                    JOIN 
                        [Maschinen]
                    ON 
                        [BuchungMaschinen].[MaschineId] = [Maschinen].[MaschineId]
                    WHERE 
                    [BuchungMaschinen].[BuchungId] = @bookingId;";

                command.Parameters.Add("@bookingId", DbType.Int32);
                command.Parameters["@bookingId"].Value = bookingId;

                using (var reader = command.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        Maschine maschine = new Maschine();
                        maschine.Id = reader.GetInt32(0);
                        maschine.Nummer = reader.GetInt32(1);
                        maschine.Bezeichnung = reader.GetString(2);
                        machines.Add(maschine);
                    }
                }

            });

            return machines;
        }


        /// <summary>
        /// Returns the machine with this id. When no row matches, the loop never runs and the
        /// caller gets the fresh Maschine made above with default field values, not null.
        /// </summary>
        public Maschine GetById(int id)
        {
            Maschine machine = new Maschine();

            CreateConnection(command =>
            {
                command.CommandText =
                    @"
                    SELECT 
                       [Maschinen].[MaschineId],
                       [Maschinen].[Nummer],
                       [Maschinen].[Bezeichnung]
                    FROM 
                        [Maschinen]
                    WHERE 
                        [Maschinen].[MaschineId] = @id;
                    ";

                command.Parameters.Add("@id", DbType.Int32).Value = id;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        machine = new Maschine();
                        machine.Id = reader.GetInt32(0);
                        machine.Nummer = reader.GetInt32(1);
                        machine.Bezeichnung = reader.GetString(2);
                    }
                }
            });

            return machine;
        }
    }
}
