/*
 * Keeps a mixed list of geo objects (points, lines, polygons, their multi forms, treatment grids
 * and treatment maps) behind typed Add overloads, and enumerates them in insertion order. AddRange
 * asks each object of another collection for its LGeoObjectType and routes it through the matching
 * overload. ObjectList exposes the list itself and allows replacing it, which bypasses the typed
 * overloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Peltator.Api.LGeo
{
    public class LGeoObjectCollection : IEnumerable
    {
        private List<ILGeoObject> m_Objects = new List<ILGeoObject>();

        public List<ILGeoObject> ObjectList
        {
            get { return m_Objects; }
            set { m_Objects = value; }
        }

        public void Add(LGeoPoint point)
        {
            m_Objects.Add(point);
        }

        public void Add(LGeoLine line)
        {
            m_Objects.Add(line);
        }

        public void Add(LGeoPolygon polygon)
        {
            m_Objects.Add(polygon);
        }

        public void Add(LGeoMultiPoint multiPoint)
        {
            m_Objects.Add(multiPoint);
        }

        public void Add(LGeoMultiLine multiLine)
        {
            m_Objects.Add(multiLine);
        }

        public void Add(LGeoMultiPolygon multiPolygon)
        {
            m_Objects.Add(multiPolygon);
        }

        public void Add(LGeoTreatmentGrid grid)
        {
            m_Objects.Add(grid);
        }

        public void Add(LGeoTreatmentMap map)
        {
            m_Objects.Add(map);
        }

        /// <summary>
        /// Dispatch uses GetTyp, not the runtime type: each of the eight enum values picks the
        /// overload for its class. Any other type value throws, and objects that came before it in
        /// the source have already been added when the exception leaves.
        /// </summary>
        public void AddRange(LGeoObjectCollection objects)
        {
            foreach (ILGeoObject obj in objects.ObjectList)
            {
                switch (obj.GetTyp())
                {
                    case LGeoObjectType.lgeoPoint:  Add(obj as LGeoPoint);
                        break;
                    case LGeoObjectType.lgeoLine: Add(obj as LGeoLine);
                        break;
                    case LGeoObjectType.lgeoPolygon: Add(obj as LGeoPolygon);
                        break;
                    case LGeoObjectType.lgeoMultiPoint: Add(obj as LGeoMultiPoint);
                        break;
                    case LGeoObjectType.lgeoMultiLine: Add(obj as LGeoMultiLine);
                        break;
                    case LGeoObjectType.lgeoMultiPolygon: Add(obj as LGeoMultiPolygon);
                        break;
                    case LGeoObjectType.lgeoTreatmentGrid: Add(obj as LGeoTreatmentGrid);
                        break;
                    case LGeoObjectType.lgeoTreatmentMap: Add(obj as LGeoTreatmentMap);
                        break;
                    default: throw new Exception("Fehler beim Hinzufügen von Objekten zur ObjectCollection");
                }
            }
        }

        public void Clear()
        {
            m_Objects.Clear();
        }

        public int Count
        {
            get { return m_Objects.Count; }
        }

        /// <summary>
        /// An index at or past Count is ignored rather than throwing, and the uint parameter rules
        /// out negative indices. For example, RemoveAt(5) on a three-element list does nothing.
        /// </summary>
        public void RemoveAt(uint index)
        {
            if (index >= m_Objects.Count) return;
            m_Objects.RemoveAt((int)index);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (ILGeoObject obj in  m_Objects)
            {
                yield return obj;
            }
        }
    }
}
