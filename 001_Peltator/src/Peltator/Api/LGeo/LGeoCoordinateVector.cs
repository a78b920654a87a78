using System.Collections;
using System.Collections.Generic;

namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Geordnete Liste von XY-Koordinaten (Lon/Lat in Grad). Die Boundbox wird bei jedem
    /// Add/AddRange mitgeführt.
    /// </summary>
    public class LGeoCoordinateVector : IEnumerable
    {
        private List<LGeoCoordinate> m_Coordinates = new List<LGeoCoordinate>();
        private LGeoBoundbox m_Boundbox = new LGeoBoundbox();

        public int Count
        {
            get { return m_Coordinates.Count; }
        }

        public LGeoCoordinate this[int index]
        {
            get { return m_Coordinates[index]; }
        }

        public LGeoBoundbox Boundbox
        {
            get { return m_Boundbox; }
        }

        public void Add(LGeoCoordinate coord)
        {
            m_Coordinates.Add(coord);
            m_Boundbox.AddPoint(coord);
        }

        public void Add(double x, double y)
        {
            Add(new LGeoCoordinate(x, y));
        }

        /// <summary>
        /// Hängt alle Koordinaten an (ein Array, ein anderer Vektor oder eine LGeoLine).
        /// </summary>
        public void AddRange(IEnumerable coords)
        {
            foreach (LGeoCoordinate coord in coords)
            {
                Add(coord);
            }
        }

        /// <summary>
        /// Baut die Boundbox aus allen Punkten neu auf
        /// </summary>
        public void RecalcBoundbox()
        {
            m_Boundbox.Reset();
            foreach (LGeoCoordinate coord in m_Coordinates)
            {
                m_Boundbox.AddPoint(coord);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_Coordinates.GetEnumerator();
        }
    }
}
