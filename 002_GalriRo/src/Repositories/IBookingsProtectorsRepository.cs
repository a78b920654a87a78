/*
 * Declares storage for BuchungPflanzenschutzmittel records: reading those of one booking or all of
 * them, inserting one, and deleting by a booking id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Plant protection products per booking.
    /// </summary>
    interface IBookingsProtectorsRepository
    {
        List<BuchungPflanzenschutzmittel> GetBookingProtectorsByBookingId(long id);

        IList<BuchungPflanzenschutzmittel> GetAll();

        void InsertBookingProtector(BuchungPflanzenschutzmittel bookingProtector);

        void DeleteBookingProtector(long bookingId);
    }
}
