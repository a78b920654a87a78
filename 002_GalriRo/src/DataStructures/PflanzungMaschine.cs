using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Machine hours on a planting; its XML element is MASCHINENID, unlike MASCHINEID used in
    /// BuchungMaschine.
    /// </summary>
    [SQLite.Net.Attributes.Table("PflanzungMaschinen")]
    /// <summary>
    /// Repraesentiert eine Maschine welche sich an einer Pflanzung beteiligt hat.
    /// </summary>
    public class PflanzungMaschine : BaseEntity
    {
        /// <summary>
        /// Gets or sets the hours
        /// </summary>
        /// <value>The hours</value>
		[Column("Stunden")]
        [XmlElement("STUNDEN")]
        public float Stunden { set; get; }
        /// <summary>
        /// Gets or sets the machine identification attribute
        /// </summary>
        /// <value>The machine identification attribute</value>
		[Column("MaschineId")]
        [XmlElement("MASCHINENID")]
        public int MaschineId { set; get; }
        /// <summary>
        /// Gets or sets the set identification attribute
        /// </summary>
        /// <value>The set identification attribute</value>
		[Column("SatzId")]
        [XmlElement("SATZID")]
        public int SatzId { set; get; }
    }
}
