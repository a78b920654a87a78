using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Crop type stored in the Kulturarten table, with Id mapped to the KulturartId column.
    /// </summary>
    [SQLite.Net.Attributes.Table("Kulturarten")]
    /// <summary>
    /// Repraesentiert eine Kulturart.
    /// </summary>
    public class Kulturart : BaseEntity
    {
        /// <summary>
        /// Gets or sets the identification attribute
        /// </summary>
        /// <value>The identification attribute</value>
		[Column("KulturartId")]
        [XmlElement("ID")]
        public int Id { set; get; }
        /// <summary>
        /// Gets or sets the number
        /// </summary>
        /// <value>The number</value>
        [XmlElement("NR")]
        public int Nummer { set; get; }
        /// <summary>
        /// Gets or sets the title
        /// </summary>
        /// <value>The title</value>
        [XmlElement("BEZEICHNUNG")]
        public string Bezeichnung { set; get; }
        /// <summary>
        /// Gets or sets the unit
        /// </summary>
        /// <value>The unit</value>
        [XmlElement("EINHEIT")]
        public string Einheit { set; get; } = "<E>";
    }
}
