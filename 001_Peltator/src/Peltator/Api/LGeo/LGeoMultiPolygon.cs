/*
 * A geo object grouping polygons (outer rings and holes) with one attribute map, reported as
 * lgeoMultiPolygon; its polygon collection grows its bounding box on each Add.
 */
using System.Collections;
using System.Collections.Generic;


namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Beschreibt ein Multipolygon
    /// </summary>
    public class LGeoMultiPolygon : IEnumerable, ILGeoObject
    {
        private LGeoAttributeMap m_Attributes = new LGeoAttributeMap();
        private LGeoPolygonCollection m_Polygons = new LGeoPolygonCollection(true);

        public LGeoMultiPolygon()
        {
        }

        /// <summary>
        /// Adds each polygon of the source, the same polygon objects, so the box grows to cover
        /// their coordinate boxes. Attributes are not copied and start empty.
        /// </summary>
        public LGeoMultiPolygon(LGeoMultiPolygon polygons)
        {
            foreach (LGeoPolygon Polygon in polygons)
            {
                m_Polygons.Add(Polygon);
            }
        }

        public LGeoAttributeMap Attributes
        {
            get { return m_Attributes; }
            set { m_Attributes = value; }
        }

        public LGeoPolygonCollection Polygons
        {
            get { return m_Polygons; }
            set { m_Polygons = value; }
        }

        public LGeoObjectType GetType()
        {
            return LGeoObjectType.lgeoMultiPolygon;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (LGeoPolygon Polygon in m_Polygons)
            {
                yield return Polygon;
            }
        }

        #region ILGeoObject Members

        LGeoObjectType ILGeoObject.GetTyp()
        {
            return LGeoObjectType.lgeoMultiPolygon;
        }

        #endregion
    }
}
