/*
 * Reads every BuchungMitarbeiter row in a single call.
 */
using System.Collections.Generic;

namespace GalriRo.Repositories
{
    public interface IBuchungMitarbeiterRepository
    {
        IList<GalriRo.DataStructures.BuchungMitarbeiter> AlleBuchungMitarbeiterHolen();
    }
}
