using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Mappingelement zwischen Pflanzenschutzmittel und Kulturarten
    /// </summary>
    [SQLite.Net.Attributes.Table("PflanzenschutzmittelKulturarten")]
    public class PflanzenschutzmittelKulturart : BaseEntity
    {
        /// <summary>
        /// PflanzenschutzmittelID
        /// </summary>
        [XmlElement("ID")]
        public long PflanzenschutzmittelId { get; set; }

        /// <summary>
        /// KulturartID
        /// </summary>
        [XmlElement("KULTURARTID")]
        public long KulturartId { get; set; }
    }
}
