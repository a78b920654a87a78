/*
 * Accesses the PflanzungMaschinen link rows, which attach a machine and its hours to a record
 * identified by SatzId. Callers can read all rows or the rows of one SatzId, clear the table, or
 * replace the rows of one SatzId inside a transaction.
 */
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLPflanzungMaschinenRepository : SQLitePCLRepositoryBase, IPlantingsMachinesRepository
    {
        public IList<PflanzungMaschine> GetAll()
        {
            List<PflanzungMaschine> pflanzungMaschinen = new System.Collections.Generic.List<PflanzungMaschine>();
            VerbindungHerstellen(verbindung =>
            {
                pflanzungMaschinen =
                        verbindung.Table<PflanzungMaschine>().ToList();
            });

            // If the callback never assigns the list, this returns the empty list created above.
            return pflanzungMaschinen;
        }

        public void DeleteById(int id)
        {
            throw new NotImplementedException();
        }

        public void DeleteAll()
        {
            VerbindungHerstellen(verbindung =>
            {
                // No SatzId filter is applied, so this removes the rows of every record, not just
                // one.
                verbindung.DeleteAll<PflanzungMaschine>();
            });
        }

        public void Insert(PflanzungMaschine plantingMachine)
        {
            throw new NotImplementedException();
        }

        public IList<PflanzungMaschine> PflanzungMaschineAnhandSatzIdHolen(int satzId)
        {
            List<PflanzungMaschine> pflanzungMaschinen = new List<PflanzungMaschine>();
            VerbindungHerstellen(verbindung =>
            {

                // Only rows with this SatzId are returned, and an unknown SatzId yields an empty
                // list.
                pflanzungMaschinen = verbindung.Table<PflanzungMaschine>().Where(pf => pf.SatzId.Equals(satzId)).ToList();
            });
            return pflanzungMaschinen;
        }

        /// <summary>
        /// Replaces all machine rows of one record, keyed by the first item's SatzId. An empty list
        /// deletes and inserts nothing.
        /// </summary>
        public void PflanzungMaschinenSpeichern(IList<PflanzungMaschine> pflanzungMaschinen)
        {
            VerbindungHerstellen(verbindung => verbindung.RunInTransaction(() =>
            {
                // Query is used only to execute the delete, and the list it returns is discarded.
                // Rows belonging to other SatzId values are left untouched.
                verbindung.Query<PflanzungMaschine>(
                    "delete from PflanzungMaschinen where SatzId = ?", pflanzungMaschinen.FirstOrDefault()?.SatzId);

                // The delete and the inserts run inside one transaction, so a failed insert keeps
                // the old rows.
                verbindung.InsertAll(pflanzungMaschinen, true);
            }));
        }
    }
}
