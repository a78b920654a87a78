/*
 * Reads every BuchungMaschine row; no filtering is offered.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IBookingsMachinesRepository
    {
        IList<BuchungMaschine> GetAll();
    }
}
