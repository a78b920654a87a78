/*
 * Maps an XML root named Dashttpserver with VERSION, ZEITPUNKT, ARBEITSPLATZ and BENUTZER
 * attributes, where each RECORD child becomes a Buchung. Entities returns that same array typed as
 * BaseEntity[] through array covariance.
 */
using System;

using GalriRo.DataStructures;
using GalriRo.XMLFormatter.SerialFormat;

namespace GalriRo.XML.SerialFormat
{
	[System.Xml.Serialization.XmlRootAttribute(ElementName = "Dashttpserver")]
	public class Bookings : IEntitiesFetcher
	{
		[System.Xml.Serialization.XmlAttributeAttribute("VERSION")]
		public string Version;

		[System.Xml.Serialization.XmlAttributeAttribute("ZEITPUNKT")]
		public string TimeStamp;

		[System.Xml.Serialization.XmlAttributeAttribute("ARBEITSPLATZ")]
		public string WorkStation;

		[System.Xml.Serialization.XmlAttributeAttribute("BENUTZER")]
		public string User;

		[System.Xml.Serialization.XmlElementAttribute("RECORD")]
		public Buchung[] Records;

		public BaseEntity[] Entities
		{
			get { return Records; }
		}
	}
}
