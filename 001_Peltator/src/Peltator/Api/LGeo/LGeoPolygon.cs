/*
 * A polygon ring (a coordinate vector flagged as outer ring or hole, with an attribute map) and a
 * list of such rings with a bounding box. When the collection's update flag is set, Add grows the
 * box by the ring's own coordinate box. Clear and RemoveAt reset the box and merge all remaining
 * rings again. Box values are taken at Add time, so coordinates changed later only show up after
 * RecalcBoundbox.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Peltator.Api.LGeo
{
    #region Polygon

    #region LGeoPolygon

    /// <summary>
    /// Beschreibt ein Polygon
    /// </summary>
    public class LGeoPolygon : ILGeoObject
    {
        public LGeoPolygon()
        {
            m_IsHole = false;
        }

        /// <summary>
        /// Copies the hole flag, and takes the source's coordinate vector and attribute map as they
        /// are instead of building new ones.
        /// </summary>
        public LGeoPolygon(LGeoPolygon polygon)
        {
            m_IsHole = polygon.IsHole;
            m_Coordinates = polygon.Coordinates;
            m_Attributes = polygon.Attributes;
        }

        /// <summary>
        /// Field initializers run before this body, so m_Coordinates already holds an empty vector
        /// to append to. IsHole keeps its default of false.
        /// </summary>
        public LGeoPolygon(LGeoCoordinate[] coordinates)
        {
            m_Coordinates.AddRange(coordinates);
        }

        public LGeoPolygon(LGeoCoordinate[] coordinate, bool isHole)
            : this(coordinate)
        {
            m_IsHole = isHole;
        }

        /// <summary>
        /// Replaces the initializer's empty vector with the given one rather than copying its
        /// coordinates into it.
        /// </summary>
        public LGeoPolygon(LGeoCoordinateVector vector)
            : this()
        {
            m_Coordinates = vector;
        }

        public LGeoPolygon(LGeoCoordinateVector vector, bool isHole)
        {
            m_IsHole = isHole;
            m_Coordinates = vector;
        }

        private bool m_IsHole;

        private LGeoCoordinateVector m_Coordinates = new LGeoCoordinateVector();
        private LGeoAttributeMap m_Attributes = new LGeoAttributeMap();

        public bool IsHole
        {
            get { return m_IsHole; }
            set { m_IsHole = value; }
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

        #region ILGeoObject Members

        public LGeoObjectType GetType()
        {
            return LGeoObjectType.lgeoPolygon;
        }

        LGeoObjectType ILGeoObject.GetTyp()
        {
            return LGeoObjectType.lgeoPolygon;
        }

        #endregion
    }

    #endregion

    #region LGeoPolygonCollection

    /// <summary>
    /// Beschreibt eine Polygonkollection
    /// </summary>
    public class LGeoPolygonCollection : IEnumerable
    {
        private bool m_UpdateBoundbox;
        public LGeoPolygonCollection()
        {
            m_UpdateBoundbox = true;
        }

        public LGeoPolygonCollection(bool UpdateBoundBox)
        {
            m_UpdateBoundbox = UpdateBoundBox;
        }

        private List<LGeoPolygon> m_Polygons = new List<LGeoPolygon>();
        private LGeoBoundbox m_BoundBox = new LGeoBoundbox();

        public LGeoBoundbox BoundBox
        {
            get { return m_BoundBox; }
            set { m_BoundBox = value; }
        }

        public LGeoPolygon this[Int32 index]
        {
            get { return m_Polygons[index]; }
        }

        /// <summary>
        /// The ring's box is merged before the ring is stored. With the flag set, a null polygon
        /// throws here before the list changes.
        /// </summary>
        public void Add(LGeoPolygon polygon)
        {
            if (m_UpdateBoundbox) m_BoundBox.Add(polygon.Coordinates.Boundbox);
            m_Polygons.Add(polygon);
        }

        public void Add(LGeoCoordinateVector vector, bool isHole)
        {
            Add(new LGeoPolygon(vector, isHole));
        }

        /// <summary>
        /// The overloads without a hole flag always add an outer ring (isHole false).
        /// </summary>
        public void Add(LGeoCoordinateVector vector)
        {
            Add(new LGeoPolygon(vector, false));
        }

        public void Add(LGeoCoordinate[] coordinates, bool isHole)
        {
            Add(new LGeoPolygon(coordinates, isHole));
        }

        public void Add(LGeoCoordinate[] coordinates)
        {
            Add(new LGeoPolygon(coordinates, false));
        }

        public void Clear()
        {
            m_Polygons.Clear();
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        public Int32 Count
        {
            get { return m_Polygons.Count; }
        }

        /// <summary>
        /// The uint index is cast to int. A value at or past Count, or one above Int32.MaxValue
        /// (negative after the cast), makes List.RemoveAt throw, and the box is then not
        /// recalculated.
        /// </summary>
        public void RemoveAt(UInt32 index)
        {
            m_Polygons.RemoveAt((Int32)index);
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        public void RecalcBoundbox()
        {
            m_BoundBox.Reset();
            foreach (LGeoPolygon polygon in m_Polygons)
            {
                m_BoundBox.Add(polygon.Coordinates.Boundbox);
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (LGeoPolygon Polygon in m_Polygons)
            {
                yield return Polygon;
            }
        }
    }

    #endregion

    #endregion
}
