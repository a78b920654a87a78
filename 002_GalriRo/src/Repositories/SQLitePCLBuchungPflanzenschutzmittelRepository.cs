/*
 * Keeps the plant protection entries of bookings. Save replaces them per booking, and the other
 * methods read by booking id, read the whole table, insert one row or delete all rows of one
 * booking. Each method works inside the base class's connection callback, and the reads pass their
 * result out through a captured local.
 */
using GalriRo.DataStructures;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungPflanzenschutzmittelRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IBookingsProtectorsRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            List<BuchungPflanzenschutzmittel> buchungPflanzenschutzmittel = new List<BuchungPflanzenschutzmittel>();

            foreach (IBaseEntity entity in list)
            {
                buchungPflanzenschutzmittel.Add((BuchungPflanzenschutzmittel)entity);
            }

            this.VerbindungHerstellen(verbindung =>
            {
                // Stored rows are read once. For each given entry, the rows with its booking id
                // are deleted, and then the whole list is inserted, so bookings that are not in
                // the list keep their rows.
                var allProtectors = verbindung.Table<BuchungPflanzenschutzmittel>().ToList();

                foreach (BuchungPflanzenschutzmittel bf in buchungPflanzenschutzmittel)
                {
                    var protectors = allProtectors.Where(bm => bm.BuchungId.Equals(bf.BuchungId));
                    foreach (BuchungPflanzenschutzmittel protector in protectors)
                    {
                        verbindung.Delete(protector);
                    }
                }

                verbindung.InsertAll(buchungPflanzenschutzmittel);
            });
        }
        
        public List<BuchungPflanzenschutzmittel> GetBookingProtectorsByBookingId(long id)
        {
            List <BuchungPflanzenschutzmittel> buchungPflanzenschutzmittel = new List<BuchungPflanzenschutzmittel>();

            this.VerbindungHerstellen(verbindung =>
            {
                // The filter runs in the table query rather than in memory, and the result is an
                // empty list when no row has this booking id.
                buchungPflanzenschutzmittel = verbindung.Table<BuchungPflanzenschutzmittel>().Where(bf => bf.BuchungId.Equals(id)).ToList();
            });

            return buchungPflanzenschutzmittel;
        }

        public IList<BuchungPflanzenschutzmittel> GetAll()
        {
            List<BuchungPflanzenschutzmittel> buchungPflanzenschutzmittel = new List<BuchungPflanzenschutzmittel>();

            this.VerbindungHerstellen(verbindung =>
            {
                buchungPflanzenschutzmittel = verbindung.Table<BuchungPflanzenschutzmittel>().ToList();
            });

            return buchungPflanzenschutzmittel;
        }

        public void InsertBookingProtector(BuchungPflanzenschutzmittel bf)
        {
            this.VerbindungHerstellen(verbindung =>
            {
                // Inserts the single row as given, without first removing existing rows for its
                // booking.
                verbindung.Insert(bf);
            });
        }

        public void DeleteBookingProtector(long bookingId)
        {
            this.VerbindungHerstellen(verbindung =>
            {
                // The rows returned by Query are not used. The booking id is passed as the only
                // argument for the one parameter, and its effect is to delete every row with that
                // booking id.
                var query = @"delete from [BuchungPflanzenschutzmittel] where [BuchungId] = @bookingId;";
                verbindung.Query<BuchungPflanzenschutzmittel>(query, bookingId);
            });
        }
    }
}
