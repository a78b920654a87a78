using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Repraesentiert ein an einer Buchung beteiligetes Pflanzenschutzmittel.
    /// </summary>
    public class BuchungPflanzenschutzmittel : BaseEntity
    {
        /// <summary>
        /// Gets or sets the booking identification attribute
        /// </summary>
        /// <value>The booking identification attribute</value>
        [XmlElement("BUCHUNGID")]
        public long BuchungId { set; get; }
        /// <summary>
        /// Gets or sets the pestisides identification attribute
        /// </summary>
        /// <value>The pestisides identification attribute</value>
        [XmlElement("PSMID")]
        public long PflanzenschutzmittelId { set; get; }
        /// <summary>
        /// Gets or sets the total amount
        /// </summary>
        /// <value>The total amount</value>
        [XmlElement("MENGEGES")]
        public float Gesamtmenge { set; get; }
        /// <summary>
        /// Gets or sets the amount in ha
        /// </summary>
        /// <value>The amount in ha</value>
        [XmlElement("MENGEHA")]
        public float MengeProHa { set; get; }

        /// <summary>
        /// Serializes to JSON with Newtonsoft.Json; the ids are written as long values.
        /// </summary>
        public string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Reverses ToString; missing JSON properties keep their default value of zero.
        /// </summary>
        public static BuchungPflanzenschutzmittel FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<BuchungPflanzenschutzmittel>(jsonString);
        }
    }
}
