/*
 * Loads BuchungErnte rows inside the connection callback that the base class's
 * VerbindungHerstellen supplies, either the whole table or only the rows of one booking.
 */
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Reads the harvest rows of bookings from BuchungErnten.
    /// </summary>
    class SQLitePCLBuchungErnteRepository : SQLitePCLRepositoryBase, IBookingsHarvestsRepository
    {
        public IList<BuchungErnte> GetAll()
        {
            // If the callback does not run, this empty list is returned as is, so the caller gets
            // an empty list rather than null.
            List<BuchungErnte> buchungErnten = new List<BuchungErnte>();

            VerbindungHerstellen(verbindung =>
            {
                buchungErnten = verbindung.Table<BuchungErnte>().ToList();
            });

            return buchungErnten;
        }

        public IList<BuchungErnte> GetAllByBookingId(int bookingId)
        {
            List<BuchungErnte> buchungErnten = new List<BuchungErnte>();

            VerbindungHerstellen(verbindung =>
            {
                buchungErnten = verbindung.Table<BuchungErnte>().Where(be => be.BuchungId == bookingId).ToList();
            });

            return buchungErnten;
        }
    }
}
