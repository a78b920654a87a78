using System.Xml.Serialization;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Basisklasse für alle Entitaeten des GalriRo-Systems.
    /// </summary>
    public class BaseEntity : IBaseEntity
    {
        /// <summary>
        /// Shared constants available to every entity class.
        /// </summary>
        protected const string EMPTY = "&EMPTY";
        protected const char SEPARATOR = '~';
    }
}
