/*
 * Replaces booking set links per booking. Save removes the stored links of every booking id in the
 * given list and then inserts the list, and GetAll loads all links; both work through the base
 * class's connection callback.
 */
using GalriRo.DataStructures;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungSaetzeRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IBookingsSetsRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            List<BuchungSatz> buchungSaetze = new List<BuchungSatz>();

            foreach(IBaseEntity entity in list)
            {
                buchungSaetze.Add((BuchungSatz)entity);
            }

            this.VerbindungHerstellen(verbindung =>
            {
                // Links are matched in an in-memory snapshot taken before any delete. Bookings
                // missing from the list keep their links, and an empty list deletes and inserts
                // nothing.
                var allSets = verbindung.Table<BuchungSatz>().ToList();

                foreach (BuchungSatz bs in buchungSaetze)
                {
                    var sets = allSets.Where(s => s.BuchungId.Equals(bs.BuchungId));
                    foreach (BuchungSatz set in sets)
                    {
                        verbindung.Delete(set);
                    }
                }
                verbindung.InsertAll(buchungSaetze);
            });
        }

        public IList<BuchungSatz> GetAll()
        {
            List<BuchungSatz> buchungSaetze = new List<BuchungSatz>();

            this.VerbindungHerstellen(verbindung =>
            {
                buchungSaetze = verbindung.Table<BuchungSatz>().ToList();
            });

            return buchungSaetze;
        }
    }
}
