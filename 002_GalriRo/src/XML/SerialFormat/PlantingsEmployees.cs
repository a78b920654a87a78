/*
 * XmlSerializer shape for PflanzungMitarbeiter RECORD elements plus four header attributes. It
 * uses a different root element from the server response wrappers and offers no Entities view.
 */
using System;
using System.Xml.Serialization;
using GalriRo.DataStructures;

namespace GalriRo.XML.SerialFormat
{
	[XmlRoot(ElementName="P.A.u.L.")]
	public class PlantingsEmployees
	{
		[XmlAttribute("VERSION")]
		public string Version;

		[XmlAttribute ("ZEITPUNKT")]
		public string TimeStamp;

		[XmlAttribute ("ARBEITSPLATZ")]
		public string WorkStation;

		[XmlAttribute("BENUTZER")]
		public string User;
	
		[XmlElement("RECORD")]
		public PflanzungMitarbeiter[] Records;

	}
}
