/*
 * Maps one user indication to the Benutzerindikationen table for SQLite and to upper-case XML
 * elements, with Id stored in the BenutzerindikationId column. FromString and ToString turn an
 * instance into JSON and back with Json.NET.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    [SQLite.Net.Attributes.Table("Benutzerindikationen")]
    public class Benutzerindikation : BaseEntity
    {
        [XmlElement("MENGEHA")]
        public float MengeProHa { set; get; }
        [XmlElement("KULTURARTID")]
        public int KulturartId { set; get; }
        [Column("BenutzerindikationId")]
        [XmlElement("ID")]
        public int Id { set; get; }
        [XmlElement("NR")]
        public int Nummer { set; get; }
        [XmlElement("SCHADORG")]
        public string Schadorganismus { set; get; }
        [XmlElement("WARTEZEIT")]
        public int WartezeitInTagen { set; get; }
        /// <summary>
        /// Einheit starts out as this literal, so it is kept whenever the XML or JSON input carries
        /// no unit.
        /// </summary>
        [XmlElement("EINHEIT")]
        public string Einheit { set; get; } = "<E>";
        [XmlElement("BEZEICHNUNG")]
        public string Bezeichnung { set; get; }

        public static Benutzerindikation FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<Benutzerindikation>(jsonString);
        }

        public string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
