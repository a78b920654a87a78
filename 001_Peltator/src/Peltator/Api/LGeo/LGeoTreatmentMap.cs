/*
 * A vector treatment map: treatment polygons with device element id references, attributes and a
 * bounding box, reported as lgeoTreatmentMap.
 */
using System;
using System.Collections.Generic;

namespace Peltator.Api.LGeo
{
    public class LGeoTreatmentMap : ILGeoObject
    {
        public LGeoBoundbox BoundBox = new LGeoBoundbox();
        public List<String> DeviceElementIdRefs = new List<String>();
        public LGeoAttributeMap Attributes = new LGeoAttributeMap();

        public LGeoTreatmentPolygonCollection TreatmentPolygons = new LGeoTreatmentPolygonCollection();

        /// <summary>
        /// Assigns the polygon collection's box to the map's BoundBox, replacing the one the field
        /// initializer made.
        /// </summary>
        public LGeoTreatmentMap()
        {
            BoundBox = TreatmentPolygons.BoundBox;
        }

        /// <summary>
        /// Takes every member of the source as is, including its polygon collection and box, rather
        /// than building new ones.
        /// </summary>
        public LGeoTreatmentMap(LGeoTreatmentMap map)
        {
            BoundBox = map.BoundBox;
            DeviceElementIdRefs = map.DeviceElementIdRefs;
            Attributes = map.Attributes;
            TreatmentPolygons = map.TreatmentPolygons;
        }

        #region ILGeoObject Members

        public LGeoObjectType GetTyp()
        {
            return LGeoObjectType.lgeoTreatmentMap;
        }

        #endregion
    }
}
