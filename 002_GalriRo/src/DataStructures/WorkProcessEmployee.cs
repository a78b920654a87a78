using System.Xml.Serialization;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Hours per hectare of an employee in a work process (file "Arbeitsverfahren_Mitarbeiter").
    /// </summary>
    public class WorkProcessEmployee : BaseEntity
    {
        [XmlElement("ARBVERFID")]
        public int WorkProcessId { set; get; }
        [XmlElement("MITARBEITERID")]
        public int EmployeeId { set; get; }
        [XmlElement("STUNDENHA")]
        public double HoursPerHa { set; get; }
    }
}
