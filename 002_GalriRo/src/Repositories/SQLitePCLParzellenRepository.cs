/*
 * Manages Parzelle rows through the VerbindungHerstellen callback. Save replaces the whole table
 * with the given entities, GetAll returns every row, and GetById fetches one row by Id, each
 * result captured from inside the callback.
 */
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLParzellenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IPlotsRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            List<Parzelle> parzellen = new List<Parzelle>();

            foreach (var baseEntity in list)
            {
                // A wrong entity type fails the cast here, before the delete runs.
                parzellen.Add((Parzelle)baseEntity);
            }
            VerbindungHerstellen(verbindung =>
            {
                verbindung.DeleteAll<Parzelle>();
                verbindung.InsertAll(parzellen, true);
            });
        }

        public List<Parzelle> GetAll()
        {
            List<Parzelle> parzellen = new List<Parzelle>();
            VerbindungHerstellen(verbindung =>
            {
                parzellen =
                    verbindung.Table<Parzelle>().ToList();
            });
            return parzellen;
        }

        public Parzelle GetById(int parzelleId)
        {
            // If the callback does not run, the caller receives this freshly constructed Parzelle.
            Parzelle parzelle = new Parzelle();
            VerbindungHerstellen(verbindung =>
            {
                parzelle = verbindung.Get<Parzelle>(s => s.Id.Equals(parzelleId));
            });
            return parzelle;
        }
    }
}
