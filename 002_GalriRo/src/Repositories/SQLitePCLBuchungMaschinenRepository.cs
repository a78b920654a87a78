/*
 * Saves booking machine links per booking: for each booking id in the given list, its stored links
 * are removed and then the list's entries are inserted, while bookings absent from the list keep
 * theirs. GetAll loads the whole table through the same connection callback.
 */
using GalriRo.DataStructures;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungMaschinenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IBookingsMachinesRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            List<BuchungMaschine> buchungMaschinen = new List<BuchungMaschine>();

            foreach (IBaseEntity entity in list)
            {
                buchungMaschinen.Add((BuchungMaschine)entity);
            }

            this.VerbindungHerstellen(verbindung =>
            {
                // One snapshot of the table is read before any delete and filtered in memory for
                // each entry. Example: with stored (1,A), (1,B), (2,C), saving [(1,D)] deletes
                // (1,A) and (1,B), inserts (1,D) and keeps (2,C).
                var allMachines = verbindung.Table<BuchungMaschine>().ToList();

                foreach (BuchungMaschine bookingMachine in buchungMaschinen)
                {
                    var machines = allMachines.Where(bm => bm.BuchungId.Equals(bookingMachine.BuchungId));
                    foreach (BuchungMaschine machine in machines)
                    {
                        verbindung.Delete(machine);
                    }
                }
                
                verbindung.InsertAll(buchungMaschinen);
            });
        }

        public IList<BuchungMaschine> GetAll()
        {
            List<BuchungMaschine> buchungMaschinen = new List<BuchungMaschine>();

            this.VerbindungHerstellen(verbindung =>
            {
                buchungMaschinen = verbindung.Table<BuchungMaschine>().ToList();
            });

            return buchungMaschinen;
        }
    }
}
