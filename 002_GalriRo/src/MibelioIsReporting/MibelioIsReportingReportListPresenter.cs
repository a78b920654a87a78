using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using GalriRo.DASServer;
using GalriRo.Repositories;

namespace GalriRo.MibelioIsReporting
{
	/// <summary>
	/// Lists the reports stored below the external storage, sorts and opens them, and downloads them
	/// from the DAS server. The work runs on a background thread, one job at a time; the view's list
	/// and the viewer are reached on the thread that created the presenter.
	/// </summary>
	public class MibelioIsReportingReportListPresenter
	{
		/// <summary>
		/// The report list on the server, in the import file format; stored as "Berichte.xml" next
		/// to the PDF files.
		/// </summary>
		private readonly string _berichtsliste = "Berichte";
		private readonly string _berichteVerzeichnis;
		private readonly object _arbeit = new object();
		private readonly SynchronizationContext _uiThread;
		private IMibelioIsReportingReportListView _view;
		/// <summary>
		/// Replaced, never changed in place, because the adapter keeps the list it was given.
		/// </summary>
		private List<Bericht> _berichte = new List<Bericht>();
		private ISettingsRepository _settingsRepository = new SQLiteSettingsRepository();

		public MibelioIsReportingReportListPresenter(IMibelioIsReportingReportListView view)
		{
			_view = view;
			_uiThread = SynchronizationContext.Current;
			_berichteVerzeichnis = Path.Combine(GlobalSettings.Instance.ExternalStorage, "Berichte");
		}

		public void Initialize()
		{
			_view.BerichtGewaehlt += OnBerichtGewaehlt;
			_view.BerichtKonnteNichtAngezeigtWerden += OnBerichtKonnteNichtAngezeigtWerden;
			_view.BerichteHerunterladenAngefordert += () =>
				ImHintergrund(BerichteHerunterladen, "Die Berichte konnten nicht heruntergeladen werden.");
			_view.BerichteNachKulturartSortierenAngefordert += () => Sortieren(BerichtSortierungsart.KulturArt);
			_view.BerichteNachQSGroesseSortierenAngefordert += () => Sortieren(BerichtSortierungsart.QSGroesse);
			_view.BerichteNachParzellennameSortierenAngefordert += () => Sortieren(BerichtSortierungsart.Parzellenname);
			_view.BerichteNachQSNummerSortierenAngefordert += () => Sortieren(BerichtSortierungsart.QSNummer);
			_view.BerichteNachSatzbezeichnungSortierenAngefordert += () => Sortieren(BerichtSortierungsart.Satzbezeichnung);
			_view.BerichteNachSorteSortierenAngefordert += () => Sortieren(BerichtSortierungsart.Sorte);
			_view.BerichteNachGueltigVonSortierenAngefordert += () => Sortieren(BerichtSortierungsart.GueltigVon);
			_view.BerichteNachGueltigBisSortierenAngefordert += () => Sortieren(BerichtSortierungsart.GueltigBis);

			ImHintergrund(() =>
			{
				var liste = Path.Combine(_berichteVerzeichnis, _berichtsliste + ".xml");
				Anzeigen(File.Exists(liste) ? BerichteLesen(liste) : new List<Bericht>());
			}, "Die Berichtsliste konnte nicht gelesen werden.");
		}

		private void OnBerichtGewaehlt(long id)
		{
			ImHintergrund(() =>
			{
				var pfad = Path.Combine(_berichteVerzeichnis, _berichte.First(b => b.Id == id).Dateiname);
				if (File.Exists(pfad))
					_uiThread.Post(_ => _view.ShowReport(pfad), null);
				else
					OnBerichtKonnteNichtAngezeigtWerden();
			}, "Der Bericht konnte nicht angezeigt werden.");
		}

		private void OnBerichtKonnteNichtAngezeigtWerden()
		{
			_view.MeldungAnzeigen("Der Bericht konnte nicht angezeigt werden.");
		}

		/// <summary>
		/// Fetches the report list, then each report by its file name; a report missing on the server
		/// is skipped. The downloader saves every file as "&lt;name&gt;.xml", so a report is renamed to
		/// its own name.
		/// </summary>
		private void BerichteHerunterladen()
		{
			var settings = _settingsRepository.Get();
			if (settings == null)
			{
				_view.MeldungAnzeigen("No Server Settings available");
				return;
			}

			var downloader = new Downloader(settings, _berichteVerzeichnis);
			var liste = downloader.DownloadFile(_berichtsliste);
			if (string.IsNullOrEmpty(liste))
			{
				_view.MeldungAnzeigen("Auf dem Server liegen keine Berichte.");
				return;
			}

			var berichte = BerichteLesen(liste);
			var heruntergeladen = 0;
			foreach (var bericht in berichte)
			{
				var datei = downloader.DownloadFile(bericht.Dateiname);
				if (string.IsNullOrEmpty(datei))
					continue;
				var ziel = Path.Combine(_berichteVerzeichnis, bericht.Dateiname);
				File.Delete(ziel);
				File.Move(datei, ziel);
				heruntergeladen++;
			}
			Anzeigen(berichte);
			_view.MeldungAnzeigen(string.Format("{0} von {1} Berichten heruntergeladen.", heruntergeladen, berichte.Count));
		}

		private void Sortieren(BerichtSortierungsart sortierungsart)
		{
			ImHintergrund(() => Anzeigen(_berichte.OrderBy(Schluessel(sortierungsart)).ToList()),
				"Die Berichte konnten nicht sortiert werden.");
		}

		/// <summary>
		/// The validity dates are shown as short dates, so they are sorted by their value, not their
		/// text.
		/// </summary>
		private static Func<Bericht, IComparable> Schluessel(BerichtSortierungsart sortierungsart)
		{
			switch (sortierungsart)
			{
				case BerichtSortierungsart.KulturArt: return b => b.KulturArt;
				case BerichtSortierungsart.QSGroesse: return b => b.QSGroesse;
				case BerichtSortierungsart.Parzellenname: return b => b.Parzellenname;
				case BerichtSortierungsart.QSNummer: return b => b.QSNummer;
				case BerichtSortierungsart.Satzbezeichnung: return b => b.Satzbezeichnung;
				case BerichtSortierungsart.Sorte: return b => b.Sorte;
				case BerichtSortierungsart.GueltigVon: return b => DateTime.Parse(b.GueltigVon);
				default: return b => DateTime.Parse(b.GueltigBis);
			}
		}

		/// <summary>
		/// Reads the report list: root "Dashttpserver", one RECORD per report with its fields as
		/// upper-case elements, the dates as xs:dateTime.
		/// </summary>
		private static List<Bericht> BerichteLesen(string datei)
		{
			return XDocument.Load(datei).Root.Elements("RECORD").Select(record => new Bericht
			{
				Id = (long)record.Element("ID"),
				Dateiname = (string)record.Element("DATEINAME"),
				KulturArt = (string)record.Element("KULTURART"),
				QSGroesse = (string)record.Element("QSGROESSE"),
				Parzellenname = (string)record.Element("PARZELLENNAME"),
				QSNummer = (string)record.Element("QSNUMMER"),
				Satzbezeichnung = (string)record.Element("SATZBEZEICHNUNG"),
				Sorte = (string)record.Element("SORTE"),
				GueltigVon = ((DateTime)record.Element("GUELTIGVON")).ToShortDateString(),
				GueltigBis = ((DateTime)record.Element("GUELTIGBIS")).ToShortDateString()
			}).ToList();
		}

		private void Anzeigen(List<Bericht> berichte)
		{
			_berichte = berichte;
			_uiThread.Post(_ => _view.InitializeReports(berichte), null);
		}

		private void ImHintergrund(Action arbeit, string fehlermeldung)
		{
			new Thread(() =>
			{
				lock (_arbeit)
				{
					try
					{
						arbeit();
					}
					catch (Exception)
					{
						_view.MeldungAnzeigen(fehlermeldung);
					}
				}
			}).Start();
		}
	} // End of class MibelioIsReportingReportListPresenter
} // End of namespace GalriRo.MibelioIsReporting
