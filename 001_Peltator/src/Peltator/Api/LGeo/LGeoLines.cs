/*
 * Holds lines (each an LGeoLine that enumerates LGeoCoordinate values) in a list with an optional
 * bounding box, and defines a multi-line geo object built on that list. When the update flag is
 * set, every Add, Clear and RemoveAt rebuilds the box by rescanning each coordinate of every
 * stored line. When the flag is clear, the box keeps its old extent until RecalcBoundbox is
 * called. LGeoMultiLine keeps such a collection with the flag set, plus an attribute map, and
 * reports itself as lgeoMultiLine.
 */
using System.Collections;
using System.Collections.Generic;


namespace Peltator.Api.LGeo
{
    #region Line

    #region LGeoLineCollection

    /// <summary>
    /// Beschreibt eine Linienkollektion
    /// </summary>
    public class LGeoLineCollection : IEnumerable
    {
        public LGeoLineCollection()
        {
            m_UpdateBoundbox = true;
        }

        /// <summary>
        /// With false, Add, Clear and RemoveAt leave BoundBox untouched, so callers must call
        /// RecalcBoundbox after their last change before reading it.
        /// </summary>
        public LGeoLineCollection(bool UpdateBoundbox)
        {
            m_UpdateBoundbox = UpdateBoundbox;
        }

        private bool m_UpdateBoundbox;

        private List<LGeoLine> m_Lines = new List<LGeoLine>();
        private LGeoBoundbox m_Boundbox = new LGeoBoundbox();

        public LGeoBoundbox BoundBox
        {
            get { return m_Boundbox; }
            set { m_Boundbox = value; }
        }

        public void Add(LGeoLine line)
        {
            m_Lines.Add(line);
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        public void Add(LGeoCoordinateVector vector)
        {
            m_Lines.Add(new LGeoLine(vector));
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        public void Add(LGeoCoordinate[] coords)
        {
            m_Lines.Add(new LGeoLine(coords));
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        public void Clear()
        {
            m_Lines.Clear();
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        public int Count
        {
            get { return m_Lines.Count; }
        }

        public void RemoveAt(int index)
        {
            m_Lines.Remove(m_Lines[index]);
            if (m_UpdateBoundbox) RecalcBoundbox();
        }

        /// <summary>
        /// The box is rebuilt in full rather than grown, so a removal can shrink it. Cost follows
        /// the total coordinate count: three lines of 100 points mean 300 AddPoint calls on every
        /// Add. After Clear the box is only Reset, with no points added.
        /// </summary>
        public void RecalcBoundbox()
        {
            m_Boundbox.Reset();

            foreach (LGeoLine Line in m_Lines)
            {
                foreach (LGeoCoordinate Coord in Line)
                {
                    m_Boundbox.AddPoint(Coord);
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            foreach (LGeoLine Line in m_Lines)
            {
                yield return Line;
            }
        }
    }

    #endregion

    #region LGeoMultiLine

    /// <summary>
    /// Beschreibt einen Linienzug
    /// </summary>
    public class LGeoMultiLine : IEnumerable, ILGeoObject
    {
        private LGeoAttributeMap m_Attributes = new LGeoAttributeMap();
        private LGeoLineCollection m_Lines = new LGeoLineCollection();


        public LGeoMultiLine()
        {
        }

        /// <summary>
        /// Adds each line of the source, the same line objects, to the new collection. The source's
        /// attributes are not carried over, so the copy starts with an empty attribute map.
        /// </summary>
        public LGeoMultiLine(LGeoMultiLine line)
        {
            foreach (LGeoLine innerline in line)
            {
                m_Lines.Add(innerline);
            }
        }

        public LGeoAttributeMap Attributes
        {
            get { return m_Attributes; }
            set { m_Attributes = value; }
        }

        public LGeoLineCollection Lines
        {
            get { return m_Lines; }
            set { m_Lines = value; }
        }

        /// <summary>
        /// Returns the same value as the explicit ILGeoObject.GetTyp below. For callers holding an
        /// LGeoMultiLine, it hides object.GetType.
        /// </summary>
        public LGeoObjectType GetType()
        {
            return LGeoObjectType.lgeoMultiLine;
        }

        public IEnumerator GetEnumerator()
        {
            foreach (LGeoLine Line in m_Lines)
            {
                yield return Line;
            }
        }

        #region ILGeoObject Members

        LGeoObjectType ILGeoObject.GetTyp()
        {
            return LGeoObjectType.lgeoMultiLine;
        }

        #endregion
    }

    #endregion
    #endregion
}
