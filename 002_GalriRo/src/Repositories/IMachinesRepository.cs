using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Looks up machines: all, those of one booking, or one by id.
    /// </summary>
    interface IMachinesRepository
    {
        List<Maschine> GetAll();

        List<Maschine> GetAllByBookingId(int bookingId);

        Maschine GetById(int id);
    }
}
