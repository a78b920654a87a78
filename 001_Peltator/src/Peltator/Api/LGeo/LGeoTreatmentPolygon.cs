/*
 * Pairs a multi-polygon with a treatment zone, and keeps such pairs in a list with an optional
 * bounding box. Each pair's extent comes from its multi-polygon's polygon collection box, which
 * that collection grows on its own Adds. With the update flag set, Add and AddRange merge that box
 * in, while Clear and RemoveAt reset it and merge all pairs again. With the flag clear, the box
 * only changes through RecalcBoundbox or the setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Beschreibt ein Polygon mit zugeordneter Applikationzone
    /// Es kann auch ein LGeoMultiPolgyon sein
    /// z.B Widerholung bestimmter Zonen ohne komplette Neudefinition
    /// oder wenn die Zone aus mehereren Polygonen besteht
    /// </summary>
    public class LGeoTreatmentPolygon
    {
        private LGeoMultiPolygon m_Polygon = new LGeoMultiPolygon();
        private LGeoTreatmentZone m_TreatmentZone = new LGeoTreatmentZone();

        public LGeoTreatmentPolygon()
        {
        }

        /// <summary>
        /// Wraps a single polygon in the default multi-polygon, whose collection grows its box from
        /// the polygon's coordinates.
        /// </summary>
        public LGeoTreatmentPolygon(LGeoPolygon polygon, LGeoTreatmentZone treatmentZone)
        {
            m_Polygon.Polygons.Add(polygon);
            m_TreatmentZone = treatmentZone;
        }

        /// <summary>
        /// Uses the given multi-polygon itself, not a copy of its polygons.
        /// </summary>
        public LGeoTreatmentPolygon(LGeoMultiPolygon multiPolygon, LGeoTreatmentZone treatmentZone)
        {
            m_Polygon = multiPolygon;
            m_TreatmentZone = treatmentZone;
        }

        public LGeoMultiPolygon Polygon
        {
            get { return m_Polygon; }
            set { m_Polygon = value; }
        }

        public LGeoTreatmentZone TreatmentZone
        {
            get { return m_TreatmentZone; }
            set { m_TreatmentZone = value; }
        }
    }

    /// <summary>
    /// stellt eine Liste von LGeoPolygone und der jeweiligen Applikationszone dar.
    /// ( Applikationskarte vektoriell, entspricht ApplicationMap)
    /// </summary>
    public class LGeoTreatmentPolygonCollection : IEnumerable
    {
        public LGeoTreatmentPolygonCollection()
        {
            m_UpdateBoundbox = true;
        }

        public LGeoTreatmentPolygonCollection(Boolean updateBoundbox)
        {
            m_UpdateBoundbox = updateBoundbox;
        }
        private bool m_UpdateBoundbox;

        private List<LGeoTreatmentPolygon> m_Polygons = new List<LGeoTreatmentPolygon>();
        private LGeoBoundbox m_BoundBox = new LGeoBoundbox();

        public LGeoBoundbox BoundBox
        {
            get { return m_BoundBox; }
            set { m_BoundBox = value; }
        }

        public void Add(LGeoTreatmentPolygon polygon)
        {
            if (m_UpdateBoundbox) m_BoundBox.Add(polygon.Polygon.Polygons.BoundBox);
            m_Polygons.Add(polygon);
        }

        /// <summary>
        /// The flag is tested once, outside the loop. Each pair's box is merged right before the
        /// pair is stored, so the box and the list stay in step.
        /// </summary>
        public void AddRange(LGeoTreatmentPolygonCollection polygons)
        {
            if (m_UpdateBoundbox)
            {
                foreach (LGeoTreatmentPolygon polygon in polygons)
                {
                    m_BoundBox.Add(polygon.Polygon.Polygons.BoundBox);
                    m_Polygons.Add(polygon);
                }
            }
            else
            {
                foreach (LGeoTreatmentPolygon polygon in polygons)
                {
                    m_Polygons.Add(polygon);
                }
            }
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
        /// An index at or past Count is ignored and leaves the box untouched. A valid index removes
        /// the pair and, if the flag is set, rebuilds the box from the remaining pairs; for
        /// example, removing the only pair leaves a reset box.
        /// </summary>
        public void RemoveAt(UInt32 index)
        {
            if (index >= m_Polygons.Count) return;
            m_Polygons.RemoveAt((Int32)index);
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        public void RecalcBoundbox()
        {
            m_BoundBox.Reset();
            foreach (LGeoTreatmentPolygon polygon in m_Polygons)
            {
                m_BoundBox.Add(polygon.Polygon.Polygons.BoundBox);
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (LGeoTreatmentPolygon treatmentPolygon in m_Polygons)
            {
                yield return treatmentPolygon;
            }
        }
    }
}
