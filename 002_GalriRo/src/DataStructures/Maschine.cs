using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Machine stored in the Maschinen table, with Id mapped to the MaschineId column.
    /// </summary>
    [SQLite.Net.Attributes.Table("Maschinen")]
    /// <summary>
    /// Repraesentiert eine im GalriRo-System hinterlegte Maschine.
    /// </summary>
    public class Maschine : BaseEntity
    {
        /// <summary>
        /// Gets or sets the identification attribute
        /// </summary>
        /// <value>The identification attribute</value>
		[Column("MaschineId")]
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
        /// Builds a machine from JSON; fields missing from the text keep their defaults.
        /// </summary>
        public static Maschine FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<Maschine>(jsonString);
        }

        /// <summary>
        /// Writes Id, Nummer and Bezeichnung as JSON.
        /// </summary>
        public string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
