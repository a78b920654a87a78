/*
 * Reads and clears the PflanzungMaschinen table with plain SQL on the command from
 * CreateConnection. GetAll turns each row of SatzId, MaschineId and Stunden into a
 * PflanzungMaschine and collects them, and DeleteAll empties the table in one statement.
 */
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;

namespace GalriRo.Repositories
{
    class SQLitePlantingsMachinesRepository : SQLiteRepositoryBase, IPlantingsMachinesRepository
    {
        public IList<PflanzungMaschine> GetAll()
        {
            IList<PflanzungMaschine> plantingsMachines = new List<PflanzungMaschine>();

            CreateConnection(command =>
            {
                command.CommandText = @"
                    SELECT 
                        SatzId, 
                        MaschineId, 
                        Stunden 
                    FROM 
                        PflanzungMaschinen";

                // The reader indexes below rely on the SELECT order SatzId, MaschineId, Stunden.
                // Reordering the columns would put values into the wrong properties or fail the
                // typed reads.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        PflanzungMaschine plantingMachine = new PflanzungMaschine();

                        plantingMachine.SatzId = reader.GetInt32(0);
                        plantingMachine.MaschineId = reader.GetInt32(1);
                        // GetFloat keeps fractional machine hours, for example 0.25 stays 0.25.
                        plantingMachine.Stunden = reader.GetFloat(2);
                        plantingsMachines.Add(plantingMachine);
                    }
                }
            });

            return plantingsMachines;
        }

        public void DeleteById(int id)
        {
            throw new NotImplementedException();
        }

        public void DeleteAll()
        {
            CreateConnection(command =>
            {
                // Every machine row of every record is deleted, not only those of a single SatzId.
                command.CommandText = "DELETE FROM PflanzungMaschinen";
                command.ExecuteNonQuery();
            });
        }

        public void Insert(PflanzungMaschine plantingMachine)
        {
            throw new NotImplementedException();
        }

        public IList<PflanzungMaschine> PflanzungMaschineAnhandSatzIdHolen(int satzId)
        {
            throw new NotImplementedException();
        }

        public void PflanzungMaschinenSpeichern(IList<PflanzungMaschine> pflanzungMaschine)
        {
            throw new NotImplementedException();
        }
    }
}
