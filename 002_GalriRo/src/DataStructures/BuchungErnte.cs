using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// A harvest row of a booking; ErnteId is an auto-increment primary key, so SQLite.Net assigns
    /// it on insert.
    /// </summary>
    [SQLite.Net.Attributes.Table("BuchungErnten")]
    /// <summary>
    /// Repraesentiert eine an einer Buchung beteiligte Ernte.
    /// </summary>
    public class BuchungErnte : BaseEntity
    {
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public int BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the harvest identification attribute
        /// </summary>
        /// <value>The harvest identification attribute</value>
        [XmlElement("ERNTEID")]
        [PrimaryKey]
        [AutoIncrement]
        public int ErnteId { set; get; }
        /// <summary>
        /// Gets or sets the harvested amount 
        /// </summary>
        /// <value>The harvested amount </value>
        [XmlElement("ERTRAGPROHA")]
        public double ErtragProHa { set; get; }
    }
}
