/*
 * XmlSerializer shape for a server response of BuchungBenutzerindikation RECORD elements with
 * header attributes. It offers no Entities view.
 */
using System;
using System.Xml.Serialization;
using GalriRo.DataStructures;


namespace GalriRo.XML.SerialFormat
{
	[XmlRoot(ElementName="Dashttpserver")]
	public class BookingsIndicators
	{
		[XmlAttribute("VERSION")]
		public string Version;

		[XmlAttribute ("ZEITPUNKT")]
		public string TimeStamp;

		[XmlAttribute ("ARBEITSPLATZ")]
		public string WorkStation;

		[XmlAttribute ("BENUTZER")]
		public string User;

		[XmlElement("RECORD")]
		public BuchungBenutzerindikation[] Records;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to create the object.
		/// </summary>
		public BookingsIndicators ()
		{
		}
	}

}
