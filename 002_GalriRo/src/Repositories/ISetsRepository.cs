/*
 * Reads sets: all, by culture id, those with at least one booking for a culture, or
 * mobile-created.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface ISetsRepository
    {
        List<Satz> GetAll();
        List<Satz> GetAllByCultureId(int cultureId);
        List<Satz> GetAllWithAtLeastOneBookingByCultureId(int cultureId);
        List<Satz> GetAllCreatedOnMobileDevice();
    }
}
