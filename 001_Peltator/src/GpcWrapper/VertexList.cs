namespace GpcWrapper
{
    /// <summary>
    /// Represents a list of vertices
    /// </summary>
    public class VertexList
    {
        /// <summary>
        /// Gets or sets the number of vertices.
        /// </summary>
        /// <value>The number of vertices.</value>
        public int NofVertices;
        /// <summary>
        /// Gets or sets the vertex array.
        /// </summary>
        /// <value>The vertex array.</value>
        public Vertex[] Vertex;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="T:GpcWrapper.VertexList"/>
        /// class.
        /// </summary>
        public VertexList()
        {
        }


        /// <summary>
        /// Returns a string that represents the current <see cref="T:GpcWrapper.VertexList"/>.
        /// </summary>
        /// <returns>
        /// A string that represents the current <see cref="T:GpcWrapper.VertexList"/>.
        /// </returns>
        public override string ToString()
        {
            // NofVertices, not Vertex.Length, bounds the loop, so it must not exceed the array
            // length.
            string value = "Polygon with " + NofVertices + " vertices: ";

            for (int i = 0; i < NofVertices; i++)
            {
                value += Vertex[i].ToString();
                // The comma goes only between items. Two vertices give "Polygon with 2 vertices:
                // a,b".
                if (i != NofVertices - 1)
                    value += ",";
            }

            return value;
        }
    }
}
