/*
 * Stores booking-employee link rows. Save casts each entity to BuchungMitarbeiter, deletes every
 * row and inserts the list, so the table ends up holding exactly that list.
 * AlleBuchungMitarbeiterHolen reads all rows.
 */
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using SQLite.Net;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungMitarbeiterRepository : SQLitePCLRepositoryBase, IBuchungMitarbeiterRepository, IRepository<IBaseEntity>
    {
        public void Save(IList<IBaseEntity> list)
        {
            var buchungMitarbeiter = new List<BuchungMitarbeiter>();

            foreach (IBaseEntity iBaseEntity in list)
            {
                // An entity of any other type throws InvalidCastException here, before any row is
                // deleted.
                buchungMitarbeiter.Add((BuchungMitarbeiter)iBaseEntity);
            }

            VerbindungHerstellen(verbindung =>
            {
                verbindung.DeleteAll<BuchungMitarbeiter>();
                verbindung.InsertAll(buchungMitarbeiter);
            });
        }

        public IList<BuchungMitarbeiter> AlleBuchungMitarbeiterHolen()
        {
            var buchungMitarbeiter = new List<BuchungMitarbeiter>();

            VerbindungHerstellen(verbindung =>
            {
                buchungMitarbeiter = verbindung.Table<BuchungMitarbeiter>().ToList();
            });

            return buchungMitarbeiter;
        }
    }
}
