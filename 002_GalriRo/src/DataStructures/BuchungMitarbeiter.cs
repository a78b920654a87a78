using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// One row per employee and booking, holding the hours booked; the hours are stored as float.
    /// </summary>
    [SQLite.Net.Attributes.Table("BuchungMitarbeiter")]
    /// <summary>
    /// Repraesentiert einen Mitarbeiter welcher sich an einer Buchung beteiligt hat.
    /// </summary>
    public class BuchungMitarbeiter : BaseEntity
    {
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public int BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the employee identification attribute
        /// </summary>
        /// <value>The employee identification attribute</value>
        [XmlElement("MITARBEITERID")]
        public int MitarbeiterId { set; get; }
        /// <summary>
        /// Gets or sets the hours
        /// </summary>
        /// <value>The hours</value>
        [XmlElement("STUNDEN")]
        public float Stunden { set; get; }
    }
}
