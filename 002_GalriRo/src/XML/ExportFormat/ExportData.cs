/*
 * XML root for an export document: four header attributes, then one list per booking or planting
 * kind. XmlSerializer maps the fields directly, so the attribute and element names here define the
 * exported format.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GalriRo.DataStructures;

namespace GalriRo.XML.ExportFormat
{
	[XmlRoot(ElementName="P.A.u.L. mobil")]
	public class ExportData
	{
		[XmlAttribute("VERSION")]
		public string Version;

		[XmlAttribute ("ZEITPUNKT")]
		public string TimeStamp;

		[XmlAttribute ("ARBEITSPLATZ")]
		public string WorkStation;

		[XmlAttribute ("BENUTZER")]
		public string User;

		/// <summary>
		/// Each list is written as a named wrapper holding RECORD children. A null list writes no
		/// wrapper, and an empty list writes an empty wrapper.
		/// </summary>
		[XmlArray("BUCHUNGEN")]
		[XmlArrayItem("RECORD")]
		public List<Buchung> Bookings;

		[XmlArray("DUENGEMITTEL")]
		[XmlArrayItem("RECORD")]
		public List<BuchungDuengemittel> BookingsFertilizers;

		[XmlArray("INDIKATIONEN")]
		[XmlArrayItem("RECORD")]
		public List<BuchungBenutzerindikation> BookingsIndicators;

		[XmlArray("PSM")]
		[XmlArrayItem("RECORD")]
		public List<BuchungPflanzenschutzmittel> BookingsProtectors;

		[XmlArray("BUCHUNGMASCHINEN")]
		[XmlArrayItem("RECORD")]
		public List<BuchungMaschine> BookingsMachines;

		[XmlArray("ERNTE")]
		[XmlArrayItem("RECORD")]
		public List<BuchungErnte> BookingsHarvests;

		[XmlArray("BUCHUNGMITARBEITER")]
		[XmlArrayItem("RECORD")]
		public List<BuchungMitarbeiter> BookingsEmployees;

		[XmlArray("BUCHUNGSAETZE")]
		[XmlArrayItem("RECORD")]
		public List<BuchungSatz> BookingsSets;

		[XmlArray("SAETZE")]
		[XmlArrayItem("RECORD")]
		public List<Satz> Sets;

		[XmlArray("SAETZEMASCHINEN")]
		[XmlArrayItem("RECORD")]
		public List<PflanzungMaschine> PlantingsMachines;

		[XmlArray("SAETZEMITARBEITER")]
		[XmlArrayItem("RECORD")]
		public List<PflanzungMitarbeiter> PlantingsEmployees;
	}
}
