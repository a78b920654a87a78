namespace GpcWrapper
{
    /// <summary>
    /// Represents a tristrip
    /// </summary>
    public class Tristrip
    {
        /// <summary>
        /// Gets or sets the total number of strips.
        /// </summary>
        /// <value>The total number of strips.</value>
        public int NofStrips;
        /// <summary>
        /// Gets or sets the tristrip.
        /// </summary>
        /// <value>The tristrip.</value>
        public VertexList[] Strip;


        /// <summary>
        /// Initializes a new instance of the <see cref="T:GpcWrapper.Tristrip"/> class.
        /// </summary>
        public Tristrip()
        {
        }
    }
}
