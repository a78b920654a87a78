/*
 * XmlSerializer shape for a server response of Pflanzenschutzmittel RECORD elements, exposed as
 * BaseEntity[] through Entities.
 */
using System;
using System.Xml.Serialization;
using GalriRo.DataStructures;
using GalriRo.XMLFormatter.SerialFormat;


namespace GalriRo.XML.SerialFormat
{
	[XmlRoot(ElementName="Dashttpserver")]
	public class Protectors : IEntitiesFetcher
	{
		[XmlAttribute("VERSION")]
		public string Version;

		/// <summary>
		/// These field names differ in case from the sibling classes but map to the same ZEITPUNKT
		/// and ARBEITSPLATZ attributes.
		/// </summary>
		[XmlAttribute ("ZEITPUNKT")]
		public string Timestamp;

		[XmlAttribute ("ARBEITSPLATZ")]
		public string Workstation;

		[XmlAttribute ("BENUTZER")]
		public string User;
	
		[XmlElement("RECORD")]
		public Pflanzenschutzmittel[] Records;

		public BaseEntity[] Entities
		{
			get
			{
				return Records;
			}
		}
	}
}
