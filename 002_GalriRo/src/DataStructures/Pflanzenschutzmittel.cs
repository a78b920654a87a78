using System.Xml.Serialization;
using Newtonsoft.Json;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Repraesentiert ein Pflanzenschutzmittel. Two objects are equal when their Id is equal, so
    /// copies made through JSON compare equal to the original.
    /// </summary>
    [SQLite.Net.Attributes.Table("Pflanzenschutzmittel")]
    public class Pflanzenschutzmittel : BaseEntity
    {
        [XmlElement("ID")]
        public int Id { set; get; }
        [XmlElement("NR")]
        public int Nummer { set; get; }
        [XmlElement("BEZEICHNUNG")]
        public string Bezeichnung { set; get; }

        /// <summary>
        /// Builds a product from JSON text produced by ToString.
        /// </summary>
        public static Pflanzenschutzmittel FromString(string jsonString)
        {
            return JsonConvert.DeserializeObject<Pflanzenschutzmittel>(jsonString);
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public override bool Equals(object obj)
        {
            var other = obj as Pflanzenschutzmittel;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
