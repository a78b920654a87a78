using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Links a booking to a group set through SatzId; the class holds only the two id fields.
    /// </summary>
    [SQLite.Net.Attributes.Table("BuchungSaetze")]
    /// <summary>
    /// Repraesentiert einen an einer Buchung beteiligten Gruppensatz.
    /// </summary>
    public class BuchungSatz : BaseEntity
    {
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public int BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the group set identification attribute
        /// </summary>
        /// <value>The group set identification attribute</value>
        [XmlElement("SATZID")]
        public int SatzId { set; get; }
    }
}
