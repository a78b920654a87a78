using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Parcel stored in the Parzellen table, with Id mapped to the ParzelleId column.
    /// </summary>
    [SQLite.Net.Attributes.Table("Parzellen")]
    /// <summary>
    /// Repraesentiert eine Parzelle im GalriRo-System.
    /// </summary>
    public class Parzelle : BaseEntity
    {
        /// <summary>
        /// Gets or sets the area
        /// </summary>
        /// <value>The area</value>
		[XmlElement("FLAECHE")]
        public float Flaeche { set; get; }
        /// <summary>
        /// Gets or sets the identification attribute
        /// </summary>
        /// <value>The identification attribute</value>
		[Column("ParzelleId")]
        [XmlElement("ID")]
        public int Id { set; get; }
        /// <summary>
        /// Gets or sets the number
        /// </summary>
        /// <value>The number</value>
        [XmlElement("NR")]
        public int Nummer { set; get; }
        /// <summary>
        /// Gets or sets the title
        /// </summary>
        /// <value>The title</value>
        [XmlElement("BEZEICHNUNG")]
        public string Bezeichnung { set; get; }

        /// <summary>
        /// Builds a parcel from JSON text produced by ToString.
        /// </summary>
        public static Parzelle FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<Parzelle>(jsonString);
        }

        /// <summary>
        /// Writes the area, id, number and title as JSON.
        /// </summary>
        public string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
