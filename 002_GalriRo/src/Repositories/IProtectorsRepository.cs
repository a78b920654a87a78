/*
 * Looks up plant protectors: all, one by long id, or those of one booking by int id; can insert
 * one.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    public interface IProtectorsRepository
    {
        List<Pflanzenschutzmittel> GetProtectors();

        Pflanzenschutzmittel GetProtectorById(long id);

        List<Pflanzenschutzmittel> GetAllByBookingId(int bookingId);

        void InsertProtector(Pflanzenschutzmittel protector);
    }
}
