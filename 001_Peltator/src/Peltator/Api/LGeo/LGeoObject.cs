using Peltator.Api.LGeo.LGeoWKBParser;

namespace Peltator.Api.LGeo
{
    /// <summary>
    /// The numeric values come from the order, so new members belong at the end.
    /// </summary>
    public enum LGeoObjectType
    {
        lgeoPoint,
        lgeoLine,
        lgeoPolygon,
        lgeoMultiPoint,
        lgeoMultiLine,
        lgeoMultiPolygon,
        lgeoTreatmentGrid,
        lgeoTreatmentMap
    }

    /// <summary>
    /// A base interface for all LGeo Objects
    /// </summary>
    public interface ILGeoObject
    {
        /// <summary>
        /// Gets the LGeo type for this object
        /// </summary>
        /// <returns>A LGeoObjectType for this object</returns>
        LGeoObjectType GetTyp();
    }
}
