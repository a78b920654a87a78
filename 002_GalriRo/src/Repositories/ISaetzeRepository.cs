/*
 * Reads sets by satzId, all, by kulturId, with at least one booking, or created on mobile, and
 * saves one Satz.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface ISaetzeRepository
    {
        Satz SatzAnhandSatzIdHolen(int satzId);
        IList<Satz> AlleSaetzeHolen();
        List<Satz> SatzAnhandKulturIdHolen(int kulturId);
        List<Satz> SaetzeMitMindestensEinerBuchungHolen(int kulturId);
        List<Satz> MobilErzeugteSaetzeHolen();
        void SatzSpeichern(Satz satz);
    }
}
