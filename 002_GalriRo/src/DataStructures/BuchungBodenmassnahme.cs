using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Links working width and depth to a booking through BuchungId; the XML element names are
    /// uppercase, unlike the property names.
    /// </summary>
    [SQLite.Net.Attributes.Table("BuchungBodenmassnahmen")]
    /// <summary>
    /// Repraesentiert eine Bodenmassnahme welche auf einer Buchung durchgefuehrt wurde.
    /// </summary>
    public class BuchungBodenmassnahme : BaseEntity
    {
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public int BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the width of the work
        /// </summary>
        /// <value>The width of the work</value>
        [XmlElement("ARBEITSBREITE")]
        public float Arbeitsbreite { set; get; }
        /// <summary>
        /// Gets or sets the depth of the work
        /// </summary>
        /// <value>The depth of the work</value>
        [XmlElement("ARBEITSTIEFE")]
        public float Arbeitstiefe { set; get; }
    }
}
