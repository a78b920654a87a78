/*
 * A geo object holding a set of coordinates plus an attribute map, reported as lgeoMultiPoint;
 * enumerating it yields the coordinates in insertion order.
 */
using System.Collections;
using System.Collections.Generic;


namespace Peltator.Api.LGeo
{
    #region MultiPoint

    /// <summary>
    /// Beschreibt gemultipoint
    /// </summary>
    public class LGeoMultiPoint : IEnumerable, ILGeoObject
    {
        private LGeoCoordinateVector m_Coordinates = new LGeoCoordinateVector();
        private LGeoAttributeMap m_Attributes = new LGeoAttributeMap();

        public LGeoMultiPoint()
        {
        }

        /// <summary>
        /// Adds each coordinate of the source in order. The attribute map is not taken over, so the
        /// new object starts with an empty one.
        /// </summary>
        public LGeoMultiPoint(LGeoMultiPoint point)
        {
            foreach (LGeoCoordinate coord in point)
            {
                m_Coordinates.Add(coord);
            }
        }

        /// <summary>
        /// Builds the object from an array by appending each element in index order. Being private,
        /// it can only be called from within this class.
        /// </summary>
        private LGeoMultiPoint(LGeoCoordinate[] coords)
        {
            for (int i = 0; i < coords.Length; i++)
            {
                m_Coordinates.Add(coords[i]);
            }
        }

        public LGeoObjectType GetType()
        {
            return LGeoObjectType.lgeoMultiPoint;
        }

        public LGeoCoordinateVector Coordinates
        {
            get { return m_Coordinates; }
            set { m_Coordinates = value; }
        }

        public LGeoAttributeMap Attributes
        {
            get { return m_Attributes; }
            set { m_Attributes = value; }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (LGeoCoordinate Coord in m_Coordinates)
            {
                yield return Coord;
            }
        }

        #region ILGeoObject Members

        LGeoObjectType ILGeoObject.GetTyp()
        {
            return LGeoObjectType.lgeoMultiPoint;
        }

        #endregion
    }

    #endregion
}
