using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Reads and replaces the staff hours stored per planting record in PflanzungMitarbeiter,
    /// through the SQLite.Net object mapper.
    /// </summary>
    class SQLitePCLPflanzungMitarbeiterRepository : SQLitePCLRepositoryBase, IPlantingsEmployeesRepository
    {
        public IList<PflanzungMitarbeiter> GetAll()
        {
            List<PflanzungMitarbeiter> pflanzungMitarbeiter = new System.Collections.Generic.List<PflanzungMitarbeiter>();
            VerbindungHerstellen(verbindung =>
            {
                pflanzungMitarbeiter =
                        verbindung.Table<PflanzungMitarbeiter>().ToList();
            });

            return pflanzungMitarbeiter;
        }

        public void DeleteById(int id)
        {
            throw new NotImplementedException();
        }

        public void DeleteAll()
        {
            VerbindungHerstellen(verbindung =>
            {
                verbindung.DeleteAll<PflanzungMitarbeiter>();
            });
        }

        public void Insert(PflanzungMitarbeiter plantingEmployee)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns an empty list when no row has this SatzId.
        /// </summary>
        public IList<PflanzungMitarbeiter> PflanzungMitarbeiterAnhandSatzIdHolen(int satzId)
        {
            List<PflanzungMitarbeiter> pflanzungMitarbeiter = new List<PflanzungMitarbeiter>();
            VerbindungHerstellen(verbindung =>
            {

                pflanzungMitarbeiter = verbindung.Table<PflanzungMitarbeiter>().Where(pf => pf.SatzId.Equals(satzId)).ToList();
            });
            return pflanzungMitarbeiter;
        }

        /// <summary>
        /// Replaces every row of one record. The SatzId is taken from the first item only, so all
        /// items are expected to share it. An empty list deletes and inserts nothing.
        /// </summary>
        public void PflanzungMitarbeiterSpeichern(IList<PflanzungMitarbeiter> pflanzungMitarbeiter)
        {
            VerbindungHerstellen(verbindung => verbindung.RunInTransaction(() =>
            {
                // Old rows are removed first so that staff left out of the new list do not remain
                // attached to the record.
                verbindung.Query<PflanzungMitarbeiter>(
                    "delete from PflanzungMitarbeiter where SatzId = ?", pflanzungMitarbeiter.FirstOrDefault()?.SatzId);

                // The inserts run in one transaction with the delete above, so either all new rows
                // are written or the old ones stay.
                verbindung.InsertAll(pflanzungMitarbeiter, true);
            }));
        }
    }
}
