/*
 * Reads every BuchungSatz row; no filtering is offered.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IBookingsSetsRepository
    {
        IList<BuchungSatz> GetAll();
    }

}
