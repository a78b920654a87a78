using GalriRo.DataStructures;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Repositoryklasse zur Verwaltung von Benutzerindikation-Objekten in einer SQLCipher-DB mit SQLite.NET-PCL.
    /// </summary>
    class SQLitePCLBenutzerindikationenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IIndicatorsRepository
    {
        #region Interface-Implementierung

        /// <summary>
        /// Speichert alle übergebenen Benutzerindikation-Objekte in die lokale Datenbank.
        /// </summary>
        /// <param name="list"></param>
        public void Save(IList<IBaseEntity> list)
        {
            List<Benutzerindikation> benutzerindikationen = new List<Benutzerindikation>();

            // All items are cast before the connection opens, so a wrong type leaves the stored
            // indications unchanged.
            foreach (IBaseEntity item in list) benutzerindikationen.Add((Benutzerindikation)item);

            VerbindungHerstellen(verbindung =>
            {
                // The table is replaced as a whole; indications not in the list are removed.
                verbindung.DeleteAll<Benutzerindikation>();
                // The second argument asks for a transaction around the inserts.
                verbindung.InsertAll(benutzerindikationen, true);
            });
        }

        /// <summary>
        /// Holt alle Benutzerindikation-Objekte aus der lokalen Datenbank und gibt eine typisierte Liste zurück.
        /// </summary>
        /// <param name="cultureId"></param>
        /// <returns></returns>
        public List<Benutzerindikation> GetAll(int cultureId)
        {
            List<Benutzerindikation> benutzerindikationen = new List<Benutzerindikation>();

            VerbindungHerstellen(verbindung =>
            {
                // cultureId is not used here: every stored indication is returned, whatever crop
                // it belongs to.
                benutzerindikationen = verbindung.Table<Benutzerindikation>().ToList();
            });

            return benutzerindikationen;
        }

        /// <summary>
        /// Holt die Benutzerindikation, deren Id als Parameter übergeben wurde, aus der Datenbank und gibt sie als Benutzerindikation-Objekt zurück.
        /// </summary>
        /// <param name="indicatorId">Id der gesuchten Benutzerindikation.</param>
        /// <returns></returns>
        public Benutzerindikation GetById(int indicatorId)
        {
            Benutzerindikation benutzerindikation = new Benutzerindikation();

            VerbindungHerstellen(verbindung =>
            {
                // Get throws when no Benutzerindikation has this id.
                benutzerindikation = verbindung.Get<Benutzerindikation>(b => b.Id.Equals(indicatorId));
            });

            return benutzerindikation;
        }

        #endregion
    }
}
