/*
 * Stores booking ground actions by replacing the whole table with the given list, and reads one
 * row back by booking id, both through the base class's connection callback.
 */
using Newtonsoft.Json;
using GalriRo.DataStructures;
using SQLite.Net;
using System;
using System.Collections.Generic;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungBodenmassnahmeRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IBookingsGroundActionsRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            List<BuchungBodenmassnahme> buchungBodenmassnahme = new List<BuchungBodenmassnahme>();

            foreach (IBaseEntity entity in list)
            {
                buchungBodenmassnahme.Add((BuchungBodenmassnahme)entity);
            }

            this.VerbindungHerstellen(verbindung =>
            {
                // Every stored row is removed, not only the rows for the given bookings, so an
                // empty list leaves the table empty and any row left out of the list is lost.
                verbindung.DeleteAll<BuchungBodenmassnahme>();
                verbindung.InsertAll(buchungBodenmassnahme);
            });
        }

        public BuchungBodenmassnahme GetByBookingId(int buchungId)
        {
            BuchungBodenmassnahme buchungBodenmassnahme = new BuchungBodenmassnahme();

            this.VerbindungHerstellen(verbindung =>
            {
                buchungBodenmassnahme = verbindung.Get<BuchungBodenmassnahme>(bm => bm.BuchungId.Equals(buchungId));
            });

            return buchungBodenmassnahme;
        }
    }
}
