/*
 * Downloads the server's data files and stores them in a fixed order for the synchronizer.
 * StartImport builds one SpecialImporter per remote file name, pairing each with the SQLite
 * repository for its root type. All of them share a single Downloader that writes into the Import
 * folder under external storage. The file count is announced once, then the importers run one
 * after another, with ImportSucceeded raised after each so the synchronizer can count progress
 * steps. Errors end the run and give false: a WebException has already been reported by the
 * downloader, and any other exception is reported here through the synchronizer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using GalriRo.XML.SerialFormat;
using System.Xml.Serialization;

namespace GalriRo.DASServer
{
	/// <summary>
	/// Created by the synchronizer with itself as parent, which subscribes to both events and
	/// receives every error reported from here.
	/// </summary>
	class ImportManager
	{
		private bool _canceled;
		/// <summary>
		/// Shared by every importer through one Downloader, which creates the folder if it is
		/// missing and overwrites name.xml there on each download.
		/// </summary>
		private string _importDirectory;

		// Event definitions
		public event Action ImportSucceeded;
		/// <summary>
		/// Raised once, before any file is fetched, with the number of importers (23 in the list
		/// below). It is invoked without a null check, so a handler must be attached first;
		/// otherwise the call throws and ends as a reported error.
		/// </summary>
		public event Action<int> ImportFilesAmountDetermined;

		private Settings _settings;
		/// <summary>
		/// Handed to the Downloader so that a connection error is raised as the synchronizer's
		/// ErrorOccurred before the WebException reaches StartImport.
		/// </summary>
		private Synchronizer _parent;

		/// <summary>
		/// Only stores the settings and the synchronizer that reports download errors; nothing is
		/// downloaded until StartImport runs.
		/// </summary>
		internal ImportManager(Settings settings, Synchronizer parent)
		{
			_settings = settings;
			_parent = parent;
			// Fixed at construction from the global external storage path, so a later change of
			// that path is not seen by this instance.
			_importDirectory = Path.Combine(GlobalSettings.Instance.ExternalStorage, "Import");
		}

		internal void Cancel()
		{
			_canceled = true;
		}

		/// <summary>
		/// Returns true when every file was imported; an exception stops the loop, is reported as
		/// the synchronizer's error and gives false.
		/// </summary>
		internal bool StartImport()
		{
			// One try covers the whole list, so an exception from any importer skips the rest,
			// though earlier importers have already called their repository's Save. A missing file
			// (empty path from the downloader) or a file without records is skipped quietly and
			// still counts as a success step.
			try
			{
				// List order is the order of download and save: the booking files first, the work
				// process and protector link files last.
				List<Importer> afList = new List<Importer>();

				// Create internal classes, they are for internal use only
				Downloader downloader = new Downloader(_settings, _importDirectory, _parent);

				// Create class which are becoming the type of the elements, we add here
				SQLiteBookingsRepository repBookings = new SQLiteBookingsRepository();

				// Now create the customized type of the generic class Importer

				SpecialImporter<Bookings> bookingsAf = new SpecialImporter<Bookings>(downloader, repBookings, "Buchungen");
				// Now add the special created importer to the list as a normal Importer

				afList.Add(bookingsAf);

				// And so forth...
				SQLiteBookingsMachinesRepository repBookingsMachines = new SQLiteBookingsMachinesRepository();
				// Each importer gets its own repository and a remote name, which is both the
				// request path under the server's base folder and the local file name before .xml.
				SpecialImporter<BookingsMachines> bookingsMachinesAf = new SpecialImporter<BookingsMachines>(downloader, repBookingsMachines, "Buchungen_Maschinen");
				afList.Add(bookingsMachinesAf);

				SQLiteBookingsEmployeesRepository repBookingsEmployees = new SQLiteBookingsEmployeesRepository();
				SpecialImporter<BookingsEmployees> bookingsEmployeesAf = new SpecialImporter<BookingsEmployees>(downloader, repBookingsEmployees, "Buchungen_Mitarbeiter");
				afList.Add(bookingsEmployeesAf);

				SQLiteBookingsProtectorsRepository repBookingsProtectors = new SQLiteBookingsProtectorsRepository();
				SpecialImporter<BookingsProtectors> bookingsProtectorsAf = new SpecialImporter<BookingsProtectors>(downloader, repBookingsProtectors, "Buchungen_Pflanzenschutz");
				afList.Add(bookingsProtectorsAf);

				SQLiteBookingsFertilizersRepository repBookingsFertilizers = new SQLiteBookingsFertilizersRepository();
				SpecialImporter<BookingsFertilizers> bookingsFertilizersAf = new SpecialImporter<BookingsFertilizers>(downloader, repBookingsFertilizers, "Buchungen_Duengung");
				afList.Add(bookingsFertilizersAf);

				SQLiteBookingsGroundActionsRepository repBookingsGroundActions = new SQLiteBookingsGroundActionsRepository();
				SpecialImporter<BookingsGroundActions> bookingsGroundActionsAf = new SpecialImporter<BookingsGroundActions>(downloader, repBookingsGroundActions, "Buchungen_Bodenmassnahmen");
				afList.Add(bookingsGroundActionsAf);

				SQLiteBookingsSetsRepository repBookingsSets = new SQLiteBookingsSetsRepository();
				SpecialImporter<BookingsSets> bookingsSetsAf = new SpecialImporter<BookingsSets>(downloader, repBookingsSets, "Buchungen_Saetze");
				afList.Add(bookingsSetsAf);

				SQLiteWorkProcessesRepository repWorkProcesses = new SQLiteWorkProcessesRepository();
				SpecialImporter<WorkProcesses> workProcessesAf = new SpecialImporter<WorkProcesses>(downloader, repWorkProcesses, "Arbeitsverfahren");
				afList.Add(workProcessesAf);

				SQLiteIndicatorsRepository repIndicators = new SQLiteIndicatorsRepository();
				SpecialImporter<Indicators> indicatorsAf = new SpecialImporter<Indicators>(downloader, repIndicators, "Benutzerindikationen");
				afList.Add(indicatorsAf);

				SQLiteMachinesRepository repMachines = new SQLiteMachinesRepository();
				SpecialImporter<Machines> machinesAf = new SpecialImporter<Machines>(downloader, repMachines, "Maschinen");
				afList.Add(machinesAf);

				SQLiteCulturesRepository repCultures = new SQLiteCulturesRepository();
				SpecialImporter<Cultures> culturesAf = new SpecialImporter<Cultures>(downloader, repCultures, "Kulturarten");
				afList.Add(culturesAf);

				SQLiteEmployeesRepository repEmployees = new SQLiteEmployeesRepository();
				SpecialImporter<Employees> employeesAf = new SpecialImporter<Employees>(downloader, repEmployees, "Mitarbeiter");
				afList.Add(employeesAf);

				SQLitePlotsRepository repPlots = new SQLitePlotsRepository();
				SpecialImporter<Plots> plotsAf = new SpecialImporter<Plots>(downloader, repPlots, "Parzellen");
				afList.Add(plotsAf);

				SQLiteSetsRepository repSets = new SQLiteSetsRepository();
				SpecialImporter<Sets> setsAf = new SpecialImporter<Sets>(downloader, repSets, "Saetze");
				afList.Add(setsAf);

				SQLiteIlksRepository repIlks = new SQLiteIlksRepository();
				SpecialImporter<Ilks> ilksAf = new SpecialImporter<Ilks>(downloader, repIlks, "Sorten");
				afList.Add(ilksAf);

				SQLiteFertilizersRepository repFertilizers = new SQLiteFertilizersRepository();
				SpecialImporter<Fertilizers> fertilizersAf = new SpecialImporter<Fertilizers>(downloader, repFertilizers, "Duengemittel");
				afList.Add(fertilizersAf);

				SQLiteProtectorsRepository repProtectors = new SQLiteProtectorsRepository();
				// The name is used as given, so this importer requests psm and writes psm.xml.
				SpecialImporter<Protectors> protectorsAf = new SpecialImporter<Protectors>(downloader, repProtectors, "psm");
				afList.Add(protectorsAf);

				SQLiteWorkProcessesIndicatorsRepository repWorkProcessesIndicators = new SQLiteWorkProcessesIndicatorsRepository();
				SpecialImporter<WorkProcessesIndicators> workProcessesIndicatorsAf = new SpecialImporter<WorkProcessesIndicators>(downloader, repWorkProcessesIndicators, "Arbeitsverfahren_Benutzerindikationen");
				afList.Add(workProcessesIndicatorsAf);

				SQLiteWorkProcessesGroundActionsRepository repWorkProcessesGroundActions = new SQLiteWorkProcessesGroundActionsRepository();
				SpecialImporter<WorkProcessesGroundActions> workProcessesGroundActionsAf = new SpecialImporter<WorkProcessesGroundActions>(downloader, repWorkProcessesGroundActions, "Arbeitsverfahren_Bodenmassnahmen");
				afList.Add(workProcessesGroundActionsAf);

				SQLiteWorkProcessesFertilizersRepository repWorkProcessesFertilizers = new SQLiteWorkProcessesFertilizersRepository();
				SpecialImporter<WorkProcessesFertilizers> workProcessesFertilizersAf = new SpecialImporter<WorkProcessesFertilizers>(downloader, repWorkProcessesFertilizers, "Arbeitsverfahren_Duengemittel");
				afList.Add(workProcessesFertilizersAf);

				SQLiteWorkProcessesMachinesRepository repWorkProcessesMachines = new SQLiteWorkProcessesMachinesRepository();
				SpecialImporter<WorkProcessesMachines> workProcessesMachinesAf = new SpecialImporter<WorkProcessesMachines>(downloader, repWorkProcessesMachines, "Arbeitsverfahren_Maschinen");
				afList.Add(workProcessesMachinesAf);

				SQLiteWorkProcessesEmployeesRepository repWorkProcessesEmployees = new SQLiteWorkProcessesEmployeesRepository();
				SpecialImporter<WorkProcessesEmployees> workProcessesEmployeesAf = new SpecialImporter<WorkProcessesEmployees>(downloader, repWorkProcessesEmployees, "Arbeitsverfahren_Mitarbeiter");
				afList.Add(workProcessesEmployeesAf);

				SQLiteProtectorsCulturesRepository repProtectorsCultures = new SQLiteProtectorsCulturesRepository();
				SpecialImporter<ProtectorsCultures> protectorsCulturesAf = new SpecialImporter<ProtectorsCultures>(downloader, repProtectorsCultures, "psm_kulturarten");
				// Last of the 23 importers; this count is what ImportFilesAmountDetermined
				// reports, so adding or removing one here changes the synchronizer's total step
				// count.
				afList.Add(protectorsCulturesAf);

				// Invoke the total anount of files to import
				ImportFilesAmountDetermined.Invoke(afList.Count);

				// Now just read all classes from the collection afList and fire the single events of the delegates
				foreach (Importer af in afList)
				{
					// Download the file and read and parse it
					af.Import();

					// Invoke the progress bar action
					ImportSucceeded.Invoke();
				}
			}
			catch (WebException)
			{
				// The downloader has reported the connection error already.
				return false;
			}
			catch (Exception ex)
			{
				// Non-web exceptions, including the InvalidDataException for an unreadable file,
				// are reported only here, with the import manager as sender and no message text.
				_parent.FireError(this, ex, null);
				return false;
			}
			// Reached only when no exception stopped the import.
			return true;
		}
	} // End of class ImportManager
} // End of namespace GalriRo.DasServer
