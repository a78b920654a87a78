using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Hours a machine spent on a booking; the key fields are BuchungId and MaschineId.
    /// </summary>
    [SQLite.Net.Attributes.Table("BuchungMaschinen")]
    /// <summary>
    /// Repraesentiert eine an einer Buchung beteiligte Maschine.
    /// </summary>
    public class BuchungMaschine : BaseEntity
    {
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public int BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the identification attribute
        /// </summary>
        /// <value>The identification attribute</value>
        [XmlElement("MASCHINEID")]
        public int MaschineId { set; get; }
        /// <summary>
        /// Gets or sets the hours
        /// </summary>
        /// <value>The hours</value>
        [XmlElement("STUNDEN")]
        public float Stunden { set; get; }
    }
}
