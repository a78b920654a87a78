/*
 * Reads every BuchungBenutzerindikation row; no filtering is offered.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IBookingsIndicatorsRepository
    {
        IList<BuchungBenutzerindikation> GetAll();
    }
}
