namespace Peltator.Api.LGeo
{
    /// <summary>
    /// Represents a point.
    /// </summary>
    public struct LGeoCoordinate
    {
        /// <summary>
        /// Gets or sets the X value.
        /// </summary>
        /// <value>The X value.</value>
        public double X;
        /// <summary>
        /// Gets or sets the Y value.
        /// </summary>
        /// <value>The Y value.</value>
        public double Y;


        /// <summary>
        /// Initializes a new instance of the <see cref="T:LGeoCoordinate"/> struct.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        public LGeoCoordinate(double x, double y)
        {
            // Being a struct, a copy is independent, so changing X on a copy leaves the original
            // point unchanged.
            X = x;
            Y = y;
        }
    }
}
