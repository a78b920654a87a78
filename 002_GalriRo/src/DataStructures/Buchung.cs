using System;
using System.Xml;
using System.Xml.Serialization;
using SQLite.Net.Attributes;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Repraesentiert eine Buchung auf einer bestimmten Kulturart.
    /// </summary>
    [SQLite.Net.Attributes.TableAttribute("Buchungen")]
    public class Buchung : BaseEntity
    {
        /// <summary>
        /// Gets or sets the area
        /// </summary>
        /// <value>The area</value>
		[XmlElement("FLAECHE")]
        public float Flaeche { get; set; }

        /// <summary>
        /// Gets or sets the culture type identifier
        /// </summary>
        /// <value>The culture type identifier</value>
		[XmlElement("KULTURARTID")]
        public int KulturartId { get; set; }

        /// <summary>
        /// Gets or sets the date
        /// </summary>
        /// <value>The date</value>
		[XmlElement("DATUM")] 
        public DateTime Datum { get; set; }

        /// <summary>
        /// Gets or sets the harvest
        /// </summary>
        /// <value>The harvest</value>
		[XmlElement("EJAHR")]
        public int ErnteJahr { get; set; }
        
        /// <summary>
        /// Gets or sets the identification attribute
        /// </summary>
        /// <value>The identification attribute</value>
		[Column("BuchungId")]
        [XmlElement("ID")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is fertilization
        /// </summary>
        /// <value><c>true</c> if this instance is fertilization; otherwise, <c>false</c></value>
		[XmlIgnore]
		public bool IstDuengung { get; set; }
        /// <summary>
        /// Gets or sets the fertilization dummy
        /// </summary>
        /// <value>1 if the job is a fertilization, 0 otherwise</value>
 		[Ignore] 
        [XmlElement("ISTDUENGUNG")]
		public string IstDuengungDummy
		{
		    // The flag is serialized to XML as "1" or "0" and not as true or false.
		    get { return IstDuengung ? "1" : "0"; }
		    // XmlConvert.ToBoolean accepts only "true", "false", "1" or "0", with surrounding
		    // whitespace allowed; any other value throws a FormatException.
		    set { IstDuengung = XmlConvert.ToBoolean(value); }
		}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is harvesting
        /// </summary>
        /// <value><c>true</c> if this instance is harvesting; otherwise, <c>false</c></value>
		[XmlIgnore]
        public bool IstErnte { get; set; }
        /// <summary>
        /// Gets or sets the ist ernte dummy.
        /// </summary>
        /// <value>The ist ernte dummy.</value>
		[Ignore]
		[XmlElement("ISTERNTE")]
        public string IstErnteDummy
        {
            // Same "1"/"0" mapping as the fertilization flag; the dummy itself has the Ignore
            // attribute, so it is never stored by SQLite.Net.
            get { return IstErnte ? "1" : "0"; }
            set { IstErnte = XmlConvert.ToBoolean(value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a plant protection
        /// </summary>
        /// <value><c>true</c> if this instance is a plant protection; otherwise, <c>false</c></value>
		[XmlIgnore]
		public bool IstPflanzenschutz { get; set; }

        /// <summary>
        /// Gets or sets the plant protection dummy
        /// </summary>
        /// <value>1 if the job is a plant protection, 0 otherwise</value>
 		[Ignore] 
        [XmlElement("ISTPFLANZENSCHUTZ")]
		public string IstPflanzenschutzDummy
		{
		    // Returns "1" when IstPflanzenschutz is true and "0" otherwise.
		    get { return IstPflanzenschutz ? "1" : "0"; }
		    // Throws FormatException for any text that XmlConvert does not accept as a boolean.
		    set { IstPflanzenschutz = XmlConvert.ToBoolean(value); }
		}

        /// <summary>
        /// Gets or sets a value indicating whether this job is a ground measure
        /// </summary>
        /// <value><c>true</c> if this is a ground measure; otherwise, <c>false</c></value>
        [XmlIgnore]
        public bool IstBodenmassnahme { get; set; }

        /// <summary>
        /// Gets or sets the ground measure dummy.
        /// </summary>
        /// <value>1 if the job is a ground measure, 0 otherwise</value>
		[Ignore] 
        [XmlElement("ISTBODENMASSNAHME")]
		public string IstBodenmassnahmeDummy
		{
		    // Writes the ground measure flag as "1" or "0", matching the other flags of this
		    // class.
		    get { return IstBodenmassnahme ? "1" : "0"; }
		    // An empty or missing value cannot be parsed and throws FormatException.
		    set { IstBodenmassnahme = XmlConvert.ToBoolean(value); }
		}

        /// <summary>
        /// Gets or sets the time when the booking was created on the server.
        /// </summary>
        /// <value>Creation time of the job</value>
		[XmlElement("MODITIME")]
        public DateTime Zeitstempel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this booking is or is not imported from an external source
        /// </summary>
        /// <value><c>true</c> if this instance is imported; otherwise, <c>false</c></value>
		[XmlIgnore]
        public bool IstImportiert { get; set; }

        /// <summary>
        /// Gets or sets the working process identification
        /// </summary>
        /// <value>The working process identification</value>
		[Ignore]
        [XmlElement("ARBVERFID")]
        public int ArbeitsverfahrenId { get; set; }
        
        /// <summary>
        /// Gets or sets the depth of the work
        /// </summary>
        /// <value>The depth of the work</value>
 		[Ignore]
		[XmlElement("ARBTIEFE")]
        public float Arbeitstiefe { get; set; }

        /// <summary>
        /// Gets or sets the width of the work
        /// </summary>
        /// <value>The width of the work</value>
 		[Ignore]
		[XmlElement("ARBBREITE")]
        public float Arbeitsbreite { get; set; }
    }
}
