/*
 * Reads and clears the PflanzungMitarbeiter table with plain SQL, using the command that
 * SQLiteRepositoryBase.CreateConnection passes in. GetAll maps each row of SatzId, MitarbeiterId
 * and Stunden into a new PflanzungMitarbeiter, and DeleteAll removes every row.
 */
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;

namespace GalriRo.Repositories
{
    class SQLitePlantingsEmployeesRepository : SQLiteRepositoryBase, IPlantingsEmployeesRepository
    {
        public IList<PflanzungMitarbeiter> GetAll()
        {
            IList<PflanzungMitarbeiter> plantingsEmployees = new List<PflanzungMitarbeiter>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        SatzId, 
                        MitarbeiterId, 
                        Stunden 
                    FROM 
                        PflanzungMitarbeiter";

                // Ordinals 0 to 2 follow the column order of the SELECT above, so a change to that
                // list needs matching changes to the reader calls. With no ORDER BY, the rows come
                // back in whatever order SQLite returns them.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        PflanzungMitarbeiter plantingEmployee = new PflanzungMitarbeiter();

                        plantingEmployee.SatzId = reader.GetInt32(0);
                        plantingEmployee.MitarbeiterId = reader.GetInt32(1);
                        // Stunden is read with GetFloat, so fractional hours such as 1.5 keep
                        // their fraction.
                        plantingEmployee.Stunden = reader.GetFloat(2);
                        plantingsEmployees.Add(plantingEmployee);
                    }
                }
            });

            // If CreateConnection never runs the callback, the empty list created above is
            // returned.
            return plantingsEmployees;
        }

        public void DeleteById(int id)
        {
            throw new NotImplementedException();
        }

        public void DeleteAll()
        {
            CreateConnection(command =>
            {
                // There is no WHERE clause, so the rows of all records are removed.
                command.CommandText = "DELETE FROM PflanzungMitarbeiter";
                command.ExecuteNonQuery();
            });
        }

        public void Insert(PflanzungMitarbeiter plantingEmployee)
        {
            throw new NotImplementedException();
        }

        public IList<PflanzungMitarbeiter> PflanzungMitarbeiterAnhandSatzIdHolen(int satzId)
        {
            throw new NotImplementedException();
        }

        public void PflanzungMitarbeiterSpeichern(IList<PflanzungMitarbeiter> pflanzungMitarbeiter)
        {
            throw new NotImplementedException();
        }
    }
}
