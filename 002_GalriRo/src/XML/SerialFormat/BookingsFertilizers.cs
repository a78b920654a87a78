/*
 * The same Dashttpserver root and header attributes as Bookings, except that each RECORD element
 * is read as a BuchungDuengemittel. Entities returns the Records array itself, typed as
 * BaseEntity[] through array covariance.
 */
using System;

using GalriRo.DataStructures;
using GalriRo.XMLFormatter.SerialFormat;

namespace GalriRo.XML.SerialFormat
{
	[System.Xml.Serialization.XmlRootAttribute(ElementName = "Dashttpserver")]
	public class BookingsFertilizers : IEntitiesFetcher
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
		public BuchungDuengemittel[] Records;

		public BaseEntity[] Entities
		{
			get { return Records; }
		}
	}
}
