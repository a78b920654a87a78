using System.Xml.Serialization;

namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Represents a treatment zone
    /// </summary>
    public class LGeoTreatmentZone
    {
        /// <summary>
        /// Unique identifier for treatment zone (int)
        /// </summary>
        public int Code;
        /// <summary>
        /// Human readable identifier for treatment zone
        /// </summary>
        public string Designator;
        /// <summary>
        /// The value of this treatment zone
        /// </summary>
        public double Value;
        /// <summary>
        /// The isobus color of this treatment zone
        /// </summary>
        public int IsoColor;
        /// <summary>
        /// Name of custom type for current treatment zone. 
        /// If undefined can be empty string ("")
        /// </summary>
        public string UnitName;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Peltator.Api.LGeo.LGeoTreatmentZone"/> class.
        /// </summary>
        public LGeoTreatmentZone()
        {
        }
    }
}
