/*
 * Read access to harvest booking rows, all or filtered by booking id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    public interface IBookingsHarvestsRepository
    {
        IList<BuchungErnte> GetAll();

        IList<BuchungErnte> GetAllByBookingId(int bookingId);
    }
}
