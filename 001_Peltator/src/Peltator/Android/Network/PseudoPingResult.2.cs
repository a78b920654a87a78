using System;
using Peltator.Android.General;

namespace Peltator.Android.Network
{
    /// <summary>
    /// Each member is its own bit, so results can be combined, for example Timeout |
    /// WrongCredentials.
    /// </summary>
    [Flags]
    public enum PseudoPingResult
    {
        Reachalbe               = 1 << 0,

        NotReachalbe            = 1 << 1,

        Timeout                 = 1 << 2,

        WrongCredentials        = 1 << 3,
    }

}
