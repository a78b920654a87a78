using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Employee hours on a planting, keyed by SatzId rather than by a booking id.
    /// </summary>
    [SQLite.Net.Attributes.Table("PflanzungMitarbeiter")]
    /// <summary>
    /// Repraesentiert einen Mitarbeiter welcher sich an einer Pflanzung beteiligt hat.
    /// </summary>
    public class PflanzungMitarbeiter : BaseEntity
    {
        /// <summary>
        /// Gets or sets the employee identification attribute
        /// </summary>
        /// <value>The employee identification attribute</value>
		[Column("MitarbeiterId")]
        [XmlElement("MITARBEITERID")]
        public int MitarbeiterId { set; get; }
        /// <summary>
        /// Gets or sets the hours
        /// </summary>
        /// <value>The hours</value>
		[Column("Stunden")]
        [XmlElement("STUNDEN")]
        public float Stunden { set; get; }
        /// <summary>
        /// Gets or sets the set identification attribute
        /// </summary>
        /// <value>The set identification attribute</value>
		[Column("SatzId")]
        [XmlElement("SATZID")]
        public int SatzId { set; get; }
    }
}
