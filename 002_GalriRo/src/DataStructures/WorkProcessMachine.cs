using System.Xml.Serialization;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Hours per hectare of a machine in a work process (file "Arbeitsverfahren_Maschinen").
    /// </summary>
    public class WorkProcessMachine : BaseEntity
    {
        [XmlElement("ARBVERFID")]
        public int WorkProcessId { set; get; }
        [XmlElement("MASCHINEID")]
        public int MachineId { set; get; }
        [XmlElement("STUNDENHA")]
        public double HoursPerHa { set; get; }
    }
}
