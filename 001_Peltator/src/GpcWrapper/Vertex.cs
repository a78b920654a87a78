namespace GpcWrapper
{
    /// <summary>
    /// Represents a vertex (a 2-D point)
    /// </summary>
    public struct Vertex
    {
        /// <summary>
        /// Gets or sets the X value.
        /// </summary>
        public double X;
        /// <summary>
        /// Gets or sets the Y value.
        /// </summary>
        public double Y;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:GpcWrapper.Vertex"/> struct.
        /// </summary>
        public Vertex(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Returns "(X Y)", so VertexList can separate vertices by commas.
        /// </summary>
        public override string ToString()
        {
            return "(" + X + " " + Y + ")";
        }
    }
}
