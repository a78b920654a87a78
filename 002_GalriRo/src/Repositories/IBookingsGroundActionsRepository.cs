/*
 * Fetches the single ground-action record belonging to a booking id.
 */
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IBookingsGroundActionsRepository
    {
        BuchungBodenmassnahme GetByBookingId(int bookingId);
    }
}
