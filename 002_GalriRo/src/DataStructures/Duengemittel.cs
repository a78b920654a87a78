using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Fertilizer with Id mapped to the DuengemittelId column and Nummer to the Nummer column.
    /// </summary>
    [SQLite.Net.Attributes.Table("Duengemittel")]
    /// <summary>
    /// Repraesentiert ein im GalriRo-System vorhandenes Duengemittel.
    /// </summary>
    public class Duengemittel : BaseEntity
    {
        /// <summary>
        /// Gets or sets the identification attribute
        /// </summary>
        /// <value>The identification attribute</value>
		[Column("DuengemittelId")]
        [XmlElement("ID")]
        public int Id { set; get; }
        /// <summary>
        /// Gets or sets the number
        /// </summary>
        /// <value>The number</value>
		[Column("Nummer")]
        [XmlElement("NR")]
        public int Nummer { set; get; }
        /// <summary>
        /// Gets or sets the title
        /// </summary>
        /// <value>The title</value>
        [XmlElement("BEZEICHNUNG")]
        public string Bezeichnung { set; get; }

        /// <summary>
        /// Builds a fertilizer from JSON text produced by ToString.
        /// </summary>
        public static Duengemittel FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<Duengemittel>(jsonString);
        }

        /// <summary>
        /// The JSON uses the C# property names, not the database column names.
        /// </summary>
        public string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
