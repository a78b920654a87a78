/*
 * Maps one record of the work-process master file onto properties, each read from the upper-case
 * XML element its attribute names; the three flags come from separate elements, so more than one
 * can be true at once.
 */
using System.Xml.Serialization;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Repraesentiert ein Arbeitsverfahren (Stammdatei "Arbeitsverfahren").
    /// </summary>
    public class WorkProcess : BaseEntity
    {
        [XmlElement("ID")]
        public int Id { set; get; }
        [XmlElement("NR")]
        public int Number { set; get; }
        [XmlElement("BEZEICHNUNG")]
        public string Title { set; get; }
        [XmlElement("ISTBODENMASSNAHME")]
        public bool IsGroundAction { set; get; }
        [XmlElement("ISTPFLANZENSCHUTZ")]
        public bool IsPlantsProtection { set; get; }
        [XmlElement("ISTDUENGUNG")]
        public bool IsFertilization { set; get; }
    }
}
