using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Repositoryklasse zur Verwaltung von Sorten-Objekten in einer SQLCipher-DB mit SQLite.NET-PCL.
    /// </summary>
    class SQLitePCLSortenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, ISortenRepository
    {
        #region Interface-Implementierung

        /// <summary>
        /// Speichert alle als Parameter übergebenen Sorten-Objekte in die DB.
        /// </summary>
        /// <param name="list"></param>
        public void Save(IList<IBaseEntity> list)
        {
            List<Sorte> sorten = new List<Sorte>();

            // All items are cast first, so a non-Sorte entry throws before anything is deleted.
            foreach (IBaseEntity item in list) sorten.Add((Sorte)item);

            VerbindungHerstellen(verbindung =>
            {
                // Replaces all varieties of all crops, not just one KulturartId.
                verbindung.DeleteAll<Sorte>();
                // The second argument wraps the inserts in a transaction; the delete above runs
                // outside it.
                verbindung.InsertAll(sorten, true);
            });
        }

        /// <summary>
        /// Liefert eine Liste mit allen, einer bestimmten Kulturart zugeordneten, Sorten zurück.
        /// </summary>
        /// <param name="cultureId"></param>
        /// <returns></returns>
        public List<Sorte> GetAll(int cultureId)
        {
            List<Sorte> sorten = new List<Sorte>();

            VerbindungHerstellen(verbindung =>
            {
                // An unknown cultureId yields an empty list, not null.
                sorten = verbindung.Table<Sorte>().Where(sorte => sorte.KulturartId.Equals(cultureId)).ToList();
            });

            return sorten;
        }

        /// <summary>
        /// Holt die in der Datenbank gespeicherte Sorte anhand ihrer eindeutigen Id und liefert sie als Sorte-Objekt zurück.
        /// </summary>
        /// <param name="sorteId">Gesuchte Sorten-Id.</param>
        /// <returns></returns>
        public Sorte GetById(int sorteId)
        {
            Sorte sorte = new Sorte();

            VerbindungHerstellen(verbindung =>
            {
                // Throws when no Sorte has this id; the default object above is never returned in
                // that case.
                sorte = verbindung.Get<Sorte>(s => s.Id.Equals(sorteId));
            });

            return sorte;
        }

        #endregion
    }
}
