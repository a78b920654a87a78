using System.Xml.Serialization;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Amount per hectare of a fertilizer in a work process (file "Arbeitsverfahren_Duengemittel").
    /// </summary>
    public class WorkProcessFertilizer : BaseEntity
    {
        [XmlElement("ARBVERFID")]
        public int WorkProcessId { set; get; }
        [XmlElement("DUENGEMITTELID")]
        public int FertilizerId { set; get; }
        [XmlElement("MENGEHA")]
        public double AmountPerHa { set; get; }
    }
}
