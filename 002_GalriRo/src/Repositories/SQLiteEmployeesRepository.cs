/*
 * Stores and reads Mitarbeiter rows, plus the employees linked to a booking through
 * BuchungMitarbeiter, by handing SQL to CreateConnection callbacks that each receive a command.
 * Save casts the given entities into the _employees field, empties the Mitarbeiter table, then
 * inserts each entity by rerunning one parameterized command. The readers build new Mitarbeiter
 * objects from the result rows and never touch _employees.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    class SQLiteEmployeesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IEmployeesRepository
    {
        /// <summary>
        /// This field is cleared at the start of each Save, so a Save writes only the employees it
        /// is given.
        /// </summary>
        private IList<Mitarbeiter> _employees = new List<Mitarbeiter>();

        /// <summary>
        /// Afterwards the Mitarbeiter table holds just the entities in list, so passing an empty
        /// list clears the table.
        /// </summary>
        public void Save(IList<IBaseEntity> list)
        {
            _employees.Clear();
            foreach (var baseEntity in list)
            {
                // Any element that is not a Mitarbeiter throws InvalidCastException here, before
                // the DELETE below runs.
                _employees.Add((Mitarbeiter)baseEntity);
            }

            CreateConnection(command =>
                {
                    // Without this delete, employees missing from list would stay in the table
                    // after Save.
                    command.CommandText = "DELETE FROM Mitarbeiter";
                    command.ExecuteNonQuery();

                    // OR REPLACE lets a later entry overwrite an earlier one that clashes on a
                    // unique key, so such a clash does not fail the loop.
                    command.CommandText = "Insert or Replace into Mitarbeiter (MitarbeiterId, Nummer, Vorname, Nachname) values (@MitarbeiterId, @Nummer, @Vorname, @Nachname)";

                    // The parameters are declared once; each loop pass only assigns their values
                    // and re-executes the command.
                    command.Parameters.Add("@MitarbeiterId", System.Data.DbType.Int32);
                    command.Parameters.Add("@Nummer", System.Data.DbType.Int32);
                    command.Parameters.Add("@Vorname", System.Data.DbType.String);
                    command.Parameters.Add("@Nachname", System.Data.DbType.String);

                    foreach (var employee in _employees)
                    {
                        command.Parameters["@MitarbeiterId"].Value = employee.Id;
                        command.Parameters["@Nummer"].Value = employee.Nummer;
                        command.Parameters["@Vorname"].Value = employee.Vorname;
                        command.Parameters["@Nachname"].Value = employee.Nachname;
                        command.ExecuteNonQuery();
                    }
                });
        }

        /// <summary>
        /// Returns all employees, ordered by last name and first name.
        /// </summary>
        public List<Mitarbeiter> GetAll()
        {
            var employees = new List<Mitarbeiter>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        MitarbeiterId, 
                        Nummer,
                        Vorname, 
                        Nachname 
                    FROM Mitarbeiter 
                    ORDER BY Nachname, Vorname";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var employee = new Mitarbeiter();
                        employee.Id = reader.GetInt32(0);
                        employee.Nummer = reader.GetInt32(1);
                        employee.Vorname = reader.GetString(2);
                        employee.Nachname = reader.GetString(3);
                        employees.Add(employee);
                    }
                }
            });

            return employees;
        }

        /// <summary>
        /// Returns the employees linked to bookingId in BuchungMitarbeiter, in no set order; an
        /// unknown id yields an empty list. A link row whose MitarbeiterId has no Mitarbeiter row
        /// is dropped by the inner join.
        /// </summary>
        public List<Mitarbeiter> GetAllByBookingId(int bookingId)
        {
            var employees = new List<Mitarbeiter>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        [Mitarbeiter].[MitarbeiterId], 
                        [Mitarbeiter].[Nummer],
                        [Mitarbeiter].[Vorname], 
                        [Mitarbeiter].[Nachname] 
                    FROM 
                        [BuchungMitarbeiter]
                    JOIN 
                        [Mitarbeiter]
                    ON 
                        [BuchungMitarbeiter].[MitarbeiterId] = [Mitarbeiter].[MitarbeiterId]
                    WHERE 
                        [BuchungMitarbeiter].[BuchungId] = @bookingId;";

                // The booking id is bound as a typed parameter rather than spliced into the SQL
                // text.
                command.Parameters.Add("@bookingId", System.Data.DbType.Int32);
                command.Parameters["@bookingId"].Value = bookingId;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var employee = new Mitarbeiter();
                        employee.Id = reader.GetInt32(0);
                        employee.Nummer = reader.GetInt32(1);
                        employee.Vorname = reader.GetString(2);
                        employee.Nachname = reader.GetString(3);
                        employees.Add(employee);
                    }
                }
            });

            return employees;
        }

        /// <summary>
        /// Never returns null. When no row matches, the caller gets a fresh Mitarbeiter with its
        /// fields as constructed, so compare its Id with the requested id to tell a miss from a
        /// hit.
        /// </summary>
        public Mitarbeiter GetById(int id)
        {
            var employee = new Mitarbeiter();

            CreateConnection(command =>
            {
                // The column order here differs from GetAll: Vorname and Nachname sit at 1 and 2,
                // and Nummer at 3. The reads below follow this order, so reordering the SELECT
                // means changing them too.
                command.CommandText = $@"
                SELECT 
                    [Mitarbeiter].[MitarbeiterId], 
                    [Mitarbeiter].[Vorname], 
                    [Mitarbeiter].[Nachname], 
                    [Mitarbeiter].[Nummer] 
                FROM 
                    [Mitarbeiter] 
                WHERE 
                    [Mitarbeiter].[MitarbeiterId] = @id
		                ";

                command.Parameters.Add("@id", System.Data.DbType.Int32).Value = id;

                using (var reader = command.ExecuteReader())
                {
                    // If several rows matched, each would overwrite the same object and the last
                    // row read would win.
                    while (reader.Read())
                    {
                        employee.Id = reader.GetInt32(0);
                        employee.Vorname = reader.GetString(1);
                        employee.Nachname = reader.GetString(2);
                        employee.Nummer = reader.GetInt32(3);
                    }
                }
            });

            return employee;
        }
    }
}
