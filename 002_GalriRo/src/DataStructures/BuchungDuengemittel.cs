using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// A fertilizer used on a booking, with an amount per hectare and a total amount.
    /// </summary>
    [SQLite.Net.Attributes.Table("BuchungDuengemittel")]
    /// <summary>
    /// Repraesentiert ein an einer Buchung beteiligtes Duengemittel.
    /// </summary>
    public class BuchungDuengemittel : BaseEntity
    {
        /// <summary>
        /// Gets or sets the amount in ha
        /// </summary>
        /// <value>The amount in ha</value>
        [XmlElement("MENGEHA")]
        public float MengeProHa { set; get; }
        /// <summary>
        /// Gets or sets the total amount
        /// </summary>
        /// <value>The total amount</value>
        [XmlElement("MENGEGES")]
        public float Gesamtmenge { set; get; }
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public int BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the fertilizers identification attribute
        /// </summary>
        /// <value>The fertilizers identification attribute</value>
        [XmlElement("DUENGEMITTELID")]
        public int DuengemittelId { set; get; }

        /// <summary>
        /// Writes the public properties as JSON; FromString reads that JSON back.
        /// </summary>
        public string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Returns null for JSON text "null"; malformed JSON throws a JsonException from
        /// Newtonsoft.Json.
        /// </summary>
        public static BuchungDuengemittel FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<BuchungDuengemittel>(jsonString);
        }
    }
}
