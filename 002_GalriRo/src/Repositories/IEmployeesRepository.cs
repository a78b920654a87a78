/*
 * Looks up employees: all of them, those of one booking, or one by id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IEmployeesRepository
    {
        List<Mitarbeiter> GetAll();

        List<Mitarbeiter> GetAllByBookingId(int bookingId);

        Mitarbeiter GetById(int id);
    }
}
