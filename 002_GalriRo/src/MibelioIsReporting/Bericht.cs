/*
 * Plain data holder for one report row: an id plus text fields, the validity dates included as
 * strings, which BerichteAdapter copies unchanged into a list entry.
 */
namespace GalriRo.MibelioIsReporting
{
	public class Bericht
	{
		public long Id { get; set; }
		public string Dateiname { get; set; }
		public string KulturArt { get; set; }
		public string QSGroesse { get; set; }
		public string Parzellenname { get; set; }
		public string QSNummer { get; set; }
		public string Satzbezeichnung { get; set; }
		public string Sorte { get; set; }
		public string GueltigVon { get; set; }
		public string GueltigBis { get; set; }
	} // End of class Bericht
} // End of namespace GalriRo.MibelioIsReporting
