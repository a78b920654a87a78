/*
 * Looks up bookings: all, those created on the mobile device, those of one set, or one by id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IBookingsRepository
    {
        List<Buchung> GetAll();

        List<Buchung> GetAllCreatedOnMobileDevice();

        List<Buchung> GetAllBySetId(int setId);

        Buchung GetById(int bookingId);
    }

}
