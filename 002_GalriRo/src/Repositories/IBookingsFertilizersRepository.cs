/*
 * Read access to fertilizer booking rows, all or for one booking id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IBookingsFertilizersRepository
    {
        IList<BuchungDuengemittel> GetAll();

        List<BuchungDuengemittel> GetAllByBookingId(int bookingId);
    }
}
