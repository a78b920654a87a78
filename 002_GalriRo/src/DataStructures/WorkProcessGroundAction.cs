using System.Xml.Serialization;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Working width and depth of a work process (file "Arbeitsverfahren_Bodenmassnahmen").
    /// </summary>
    public class WorkProcessGroundAction : BaseEntity
    {
        [XmlElement("ARBVERFID")]
        public int WorkProcessId { set; get; }
        [XmlElement("ARBEITSBREITE")]
        public double GroundActionWidth { set; get; }
        [XmlElement("ARBEITSTIEFE")]
        public double GroundActionDepth { set; get; }
    }
}
