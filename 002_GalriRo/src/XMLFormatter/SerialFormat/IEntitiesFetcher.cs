using GalriRo.DataStructures;

namespace GalriRo.XMLFormatter.SerialFormat
{
    /// <summary>
    /// Provides access to custom entities
    /// </summary>
    public interface IEntitiesFetcher
    {
        /// <summary>
        /// Returns the entities retrieved by the IEntitiesFetcher implementation
        /// </summary>
        BaseEntity[] Entities { get; }
    }
}
