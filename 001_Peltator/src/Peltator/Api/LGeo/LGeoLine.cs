/*
 * A line made of an ordered coordinate vector plus an attribute map. It can be enumerated
 * coordinate by coordinate, and both GetType and GetTyp report its kind as lgeoLine. Every
 * constructor creates its own new vector and an empty attribute map.
 */
using System.Collections.Generic;

namespace Peltator.Api.LGeo
{
	/// <summary>
	/// Linie aus Koordinaten mit Attributen.
	/// </summary>
	/// 
	public class LGeoLine : System.Collections.IEnumerable, ILGeoObject
	{
		LGeoCoordinateVector m_coordinates;
		LGeoAttributeMap m_attributes;
		public LGeoLine () 
		{
			m_coordinates = new LGeoCoordinateVector ();
			m_attributes = new LGeoAttributeMap ();
		}
		/// <summary>
		/// Copies the other line's coordinates into a new vector by enumerating that line. Its
		/// attributes are not copied; the copy starts with an empty map.
		/// </summary>
		public LGeoLine(LGeoLine line)
		{
			m_coordinates = new LGeoCoordinateVector ();
			m_coordinates.AddRange(line);
			m_attributes = new LGeoAttributeMap ();
		}

        public LGeoLine( LGeoCoordinate[] coords )
		{
            m_coordinates = new LGeoCoordinateVector();
			m_coordinates.AddRange(coords);
			m_attributes = new LGeoAttributeMap ();
		}
        public LGeoLine( LGeoCoordinateVector coordinates )
		{
			m_coordinates = new LGeoCoordinateVector ();
			m_coordinates.AddRange(coordinates);
			m_attributes = new LGeoAttributeMap ();
		}

        public LGeoObjectType GetType()
		{
            return LGeoObjectType.lgeoLine;
		}

		public void AddRange(LGeoLine line)
		{
			m_coordinates.AddRange(line);
		}

        public LGeoCoordinateVector Coordinates
		{
			// The setter stores the given vector itself, so later changes to that vector show up
			// in this line.
			set { m_coordinates = value; }
			get { return m_coordinates; }
		}
        public LGeoAttributeMap Attributes
		{
			set { m_attributes = value; }
			get { return m_attributes; }
		}
		#region GenericEnumerator Line 
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			foreach(LGeoCoordinate c in m_coordinates)
				yield return(c);
		}
		#endregion

		public LGeoObjectType GetTyp()
		{
            return LGeoObjectType.lgeoLine;
		}
	}
}
