using System;

namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Enumeration to mark the different LGeo types of an object when marshalling
    /// </summary>
    public enum LGeoDatatypeEnum
    {
        /// <summary>
        /// The order sets the numeric values; changing it changes how stored type tags are read.
        /// </summary>
        lgeoString,
        lgeoDouble,
        lgeoInt32,
        lgeoInt64,
        lgeoBool,
        lgeoDateTime
    }

    /// <summary>
    /// Holds a specific date and time
    /// </summary>
    public struct LGeoDateTime
    {
        #region Members

        /// <summary>
        /// Every field is Int16; year fits since Int16 reaches 32767.
        /// </summary>
        public Int16 second;
        public Int16 minute;
        public Int16 hour;
        public Int16 day;
        public Int16 month;
        public Int16 year;

        #endregion
    }
}
