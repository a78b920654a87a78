/*
 * Maps one row of the Sorten table, linked to a crop type by KulturartId; Id is stored in column
 * SorteId and read from XML element ID.
 */
using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    [SQLite.Net.Attributes.Table("Sorten")]
    public class Sorte : BaseEntity
    {
		[Column("SorteId")]
        [XmlElement("ID")]
        public int Id { set; get; }
        [XmlElement("KULTURARTID")]
        public int KulturartId { set; get; }
        [XmlElement("NR")]
        public int Nummer { set; get; }
        [XmlElement("BEZEICHNUNG")]
        public string Bezeichnung { set; get; }
    }
}
