/*
 * Looks up fertilizers: those of one booking, all of them, or one by id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    public interface IFertilizersRepository
    {
        List<Duengemittel> GetAllByBookingId(int bookingId);

        List<Duengemittel> GetAll();

        Duengemittel GetById(int fertilizerId);
    }
}
