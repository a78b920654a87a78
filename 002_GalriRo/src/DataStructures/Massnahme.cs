using System;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Massnamen.
    /// </summary>
    [Flags]
    public enum Massnahme
    {
        /// <summary>
        /// Each value is its own bit, so several measures can be combined, e.g. Boden | Duengung
        /// gives 5.
        /// </summary>
        Boden = 1,
        Pflanzenschutz = 2,
        Duengung = 4,
        Betriebsmittel = 8,
        Kronhoehen = 16,
        NMinAnalyse = 32,
        Bodenanalyse = 64,
        SaatPflanzung = 128
    }
}
