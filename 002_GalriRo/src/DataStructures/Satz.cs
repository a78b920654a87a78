using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Repraesentiert einen Satz: die Pflanzung einer Sorte auf einer Parzelle. Saetze mit negativer
    /// Id wurden auf dem Geraet erzeugt.
    /// </summary>
    [SQLite.Net.Attributes.Table("Saetze")]
    public class Satz : BaseEntity
    {
        [PrimaryKey]
        [Column("SatzId")]
        [XmlElement("ID")]
        public int Id { set; get; }
        [XmlElement("PARZELLEID")]
        public int ParzelleId { set; get; }
        [XmlElement("FLAECHE")]
        public float Flaeche { set; get; }
        /// <summary>
        /// "Parzelle - Sorte - Kulturart" for sets created on the device.
        /// </summary>
        [XmlElement("BEZEICHNUNG")]
        public string Bezeichnung { set; get; }
        [XmlElement("NR")]
        public string Nummer { set; get; }
        [XmlElement("MODITIME")]
        public DateTime Zeitstempel { set; get; }
        [XmlElement("GUELTIGVON")]
        public DateTime GueltigVon { set; get; }
        [XmlElement("SORTEID")]
        public int SorteId { set; get; }
        [XmlElement("MENGEGES")]
        public float Gesamtmenge { set; get; }
        [XmlElement("MENGEHA")]
        public float MengeProHa { set; get; }

        /// <summary>
        /// Builds a set from JSON text produced by ToString.
        /// </summary>
        public static Satz FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<Satz>(jsonString);
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
