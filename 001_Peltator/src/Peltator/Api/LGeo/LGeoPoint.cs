/*
 * A single geo point with X and Y doubles and an optional attribute map, reported to ILGeoObject
 * as lgeoPoint.
 */
namespace Peltator.Api.LGeo
{
    #region Point

    /// <summary>
    /// Beschreibt einen Punkt
    /// </summary>
    public class LGeoPoint : ILGeoObject
    {
        private double m_X;
        private double m_Y;
        /// <summary>
        /// Stays null unless set through the copy constructor or the Attributes setter; the default
        /// and (x, y) constructors leave it unset.
        /// </summary>
        private LGeoAttributeMap m_Attributes;


        public LGeoPoint()
        {
        }

        /// <summary>
        /// Copies X and Y. Attributes is assigned from the source rather than built anew.
        /// </summary>
        public LGeoPoint(LGeoPoint point)
        {
            this.m_X = point.X;
            this.m_Y = point.Y;
            this.m_Attributes = point.Attributes;
        }

        public LGeoPoint(double newX, double newY)
        {
            this.m_X = newX;
            this.m_Y = newY;
        }

        public double X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public LGeoAttributeMap Attributes
        {
            get { return m_Attributes; }
            set { m_Attributes = value; }
        }

        #region ILGeoObject Members

        public LGeoObjectType GetTyp()
        {
            return LGeoObjectType.lgeoPoint;
        }

        #endregion
    }

    #endregion
}
