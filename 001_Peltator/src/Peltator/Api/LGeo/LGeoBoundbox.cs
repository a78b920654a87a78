using System;

namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Achsparallele Ausdehnung (Boundbox). Eine leere Box hat MinX = MinY = +Unendlich und
    /// MaxX = MaxY = -Unendlich, so dass AddPoint und Add sie einfach ersetzen.
    /// </summary>
    public class LGeoBoundbox
    {
        private double m_MinX;
        private double m_MaxX;
        private double m_MinY;
        private double m_MaxY;

        public LGeoBoundbox()
        {
            Reset();
        }

        public double MinX
        {
            get { return m_MinX; }
        }

        public double MaxX
        {
            get { return m_MaxX; }
        }

        public double MinY
        {
            get { return m_MinY; }
        }

        public double MaxY
        {
            get { return m_MaxY; }
        }

        /// <summary>
        /// Leert die Box
        /// </summary>
        public void Reset()
        {
            Set(double.PositiveInfinity, double.NegativeInfinity, double.PositiveInfinity, double.NegativeInfinity);
        }

        public void Set(double minX, double maxX, double minY, double maxY)
        {
            m_MinX = minX;
            m_MaxX = maxX;
            m_MinY = minY;
            m_MaxY = maxY;
        }

        /// <summary>
        /// Erweitert die Box um einen Punkt
        /// </summary>
        public void AddPoint(LGeoCoordinate coord)
        {
            Set(Math.Min(m_MinX, coord.X), Math.Max(m_MaxX, coord.X), Math.Min(m_MinY, coord.Y), Math.Max(m_MaxY, coord.Y));
        }

        /// <summary>
        /// Vereinigt die Box mit einer anderen; eine leere Box ändert nichts.
        /// </summary>
        public void Add(LGeoBoundbox box)
        {
            Set(Math.Min(m_MinX, box.MinX), Math.Max(m_MaxX, box.MaxX), Math.Min(m_MinY, box.MinY), Math.Max(m_MaxY, box.MaxY));
        }

        /// <summary>
        /// Überlappen sich die Boxen? Berührende Kanten zählen mit; eine leere Box überlappt nie.
        /// </summary>
        public bool HasIntersection(LGeoBoundbox box)
        {
            return m_MinX <= box.MaxX && box.MinX <= m_MaxX && m_MinY <= box.MaxY && box.MinY <= m_MaxY;
        }
    }
}
