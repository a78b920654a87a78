/*
 * XmlSerializer shape for a server response of WorkProcessIndicator RECORD elements plus four
 * header attributes.
 */
using System;
using System.Xml.Serialization;
using GalriRo.DataStructures;
using GalriRo.XMLFormatter.SerialFormat;

namespace GalriRo.XML.SerialFormat
{
	[XmlRoot(ElementName="Dashttpserver")]
	public class WorkProcessesIndicators : IEntitiesFetcher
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
		public WorkProcessIndicator[] Records;

		/// <summary>
		/// Returns the same array as Records through array covariance, not a copy. It is null when
		/// Records is null.
		/// </summary>
		public BaseEntity[] Entities
		{
			get
			{
				return Records;
			}
		}
	}
}
