using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Employee stored in the Mitarbeiter table, with Id mapped to the MitarbeiterId column.
    /// </summary>
    [SQLite.Net.Attributes.Table("Mitarbeiter")]
    /// <summary>
    /// Repraesentiert einen Mitarbeiter im GalriRo-System.
    /// </summary>
    public class Mitarbeiter : BaseEntity
    {
        /// <summary>
        /// Gets or sets the employee's first name
        /// </summary>
        /// <value>The employee's first name</value>
        [XmlElement("VORNAME")]
        public string Vorname { set; get; }
        /// <summary>
        /// Gets or sets the identification attribute
        /// </summary>
        /// <value>The identification attribute</value>
		[Column("MitarbeiterId")]
        [XmlElement("ID")]
        public int Id { set; get; }
        /// <summary>
        /// Gets or sets the employee number
        /// </summary>
        /// <value>The employee number</value>
        [XmlElement("MITARBEITERNR")]
        public int Nummer { set; get; }
        /// <summary>
        /// Gets or sets the last name
        /// </summary>
        /// <value>The last name</value>
        [XmlElement("NACHNAME")]
        public string Nachname { set; get; }

        /// <summary>
        /// Builds an employee from JSON; fields missing from the text keep their defaults.
        /// </summary>
        public static Mitarbeiter FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<Mitarbeiter>(jsonString);
        }

        /// <summary>
        /// The JSON output contains the first and last name alongside the ids.
        /// </summary>
        public string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
