/*
 * Runs a step-by-step booking wizard. It reacts to view events and keeps the chosen sets, culture,
 * area, date, operations, employees, machines and per-operation data in fields, then writes them
 * through the SQLite repository as one KomplettBuchung. Initialize wires the view's events to the
 * handlers and, for a nonzero id, loads an existing booking into the same fields. Selecting ground
 * action, fertilization or plants protection queues that step and drops harvest, while selecting
 * harvest drops the other three. Next runs the queued steps in order, and each step's data handler
 * stores its values and calls Next again. When the queue is empty, the employees step runs, then
 * the machines step, and finishing the machines step saves the booking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.MibelioIsWorking
{
    /// <summary>
    /// The presenter holds all wizard state itself, and the view only receives values to show and
    /// raises events back.
    /// </summary>
    public class MibelioIsWorkingPresenter
    {
        private IMibelioIsWorkingView _view;

        public IMibelioIsWorkingView View
        {
            get => _view;
            private set => _view = value;
        }

        /// <summary>
        /// Queue of operation steps still to run; AddOperation keeps it free of duplicates, and
        /// OnNextRequested consumes it from the front.
        /// </summary>
        private readonly List<MibelioIsWorkingWorkflow> _operationsList = new List<MibelioIsWorkingWorkflow>();
        /// <summary>
        /// Read once when the presenter is built; hours and area are written and parsed with this
        /// format so the text round-trips.
        /// </summary>
        private readonly IFormatProvider _numberFormat = GlobalSettings.Instance.NumberFormat;

        private float _area = 0;
        private DateTime _bookingDate;
        private int _harvestYear;
        private readonly IProtectorsRepository _protectorsRepository = new SQLiteProtectorsRepository();
        private IBookingsProtectorsRepository _bookingProtectorsRepository = new SQLiteBookingsProtectorsRepository();
        private readonly IMachinesRepository _machinesRepository = new SQLitePCLMaschinenRepository();
        private readonly IEmployeesRepository _employeesRepository = new SQLitePCLMitarbeiterRepository();
        private readonly IFertilizersRepository _fertilizersRepository = new SQLitePCLDuengemittelRepository();
        private readonly IIndicatorsRepository _indicatorsRepository = new SQLiteIndicatorsRepository();
        private readonly ISaetzeRepository _saetzeRepository = new SQLitePCLSaetzeRepository();
        private float _profitPerHa;
        private float _arbeitsbreite;
        private float _arbeitstiefe;
        private bool _isHarvest;
        private bool _isFertilization;
        private bool _isGroundAction;
        private bool _isPlantsProtection;

        private bool _isBookingSelected;

        private GalriRo.DataStructures.Buchung _selectedBooking;

        /// <summary>
        /// Only stores the view; no events are handled until Initialize is called.
        /// </summary>
        public MibelioIsWorkingPresenter(IMibelioIsWorkingView view)
        {
            View = view;
        }

        /// <summary>
        /// Subscribes the handlers before ResumeBooking, so values pushed to the view while loading
        /// already meet a wired presenter; calling Initialize twice would subscribe each handler
        /// twice.
        /// </summary>
        public void Initialize(int bookingId)
        {
            // A new booking defaults to today, and its harvest year to the current year, until the
            // user or a loaded booking changes them.
            _bookingDate = DateTime.Now;
            _harvestYear = _bookingDate.Year;
            View.BookingDateSelected += OnBookingDateSelected;
            View.YearChanged += OnYearChanged;
            View.SetSelectionRequested += OnSetSelectionRequested;
            View.CultureSelected += OnCultureSelected;
            View.SetsSelected += OnSetsSelected;
            View.AreaSelected += OnAreaSelected;
            View.NextRequested += OnNextRequested;
            View.BackRequested += OnBackRequested;
            View.EmployeesSelected += OnEmployeesSelected;
            View.MachinesSelected += OnMachinesSelected;
            View.GroundActionSelected += OnGroundActionSelected;
            View.GroundActionUnselected += OnGroundActionUnselected;
            View.GroundActionDataGathered += OnGroundActionDataGathered;
            View.FertilizationSelected += OnFertilizationSelected;
            View.FertilizationUnselected += OnFertilizationUnselected;
            View.FertilizationDataGathered += OnFertilizationDataGathered;
            View.PlantsProtectionSelected += OnPlantsProtectionSelected;
            View.PlantsProtectionUnselected += OnPlantsProtectionUnselected;
            View.PlantsProtectionDataGathered += OnPlantsProtectionDataGathered;
            View.HarvestSelected += OnHarvestSelected;
            View.HarvestUnselected += OnHarvestUnselected;
            View.HarvestDataGathered += OnHarvestDataGathered;
            View.DeleteFertilizationDataRequested += OnDeleteFertilizationDataRequested;
            View.DeleteGroundActionDataRequested += OnDeleteGroundActionDataRequested;
            View.DeleteHarvestDataRequested += OnDeleteHarvestDataRequested;
            View.DeletePlantsProtectionDataRequested += OnDeletePlantsProtectionDataRequested;
            View.WorkflowCanceled += OnWorkflowCanceled;
            ResumeBooking(bookingId);
        }

        /// <summary>
        /// OnNextRequested empties the queue as steps run, so after a cancel the queue is rebuilt
        /// from the view's active buttons, in the fixed order ground action, fertilization, plants
        /// protection, harvest.
        /// </summary>
        private void OnWorkflowCanceled()
        {
            if (View.IstButtonBodenmassnahmeAktiviert())
            {
                OnGroundActionSelected();
            }

            if (View.IstButtonDuengungAktiviert())
            {
                OnFertilizationSelected();
            }

            if (View.IstButtonPflanzenschutzAktiviert())
            {
                OnPlantsProtectionSelected();
            }

            if (View.IstButtonErnteAktiviert())
            {
                OnHarvestSelected();
            }
        }
        
        /// <summary>
        /// Setting this also records whether a booking is loaded, which SaveCompleteBooking uses to
        /// reuse the booking's Id.
        /// </summary>
        public GalriRo.DataStructures.Buchung SelectedBooking
        {
            get => _selectedBooking;
            set {
                _selectedBooking = value;

                _isBookingSelected = value != null;
            }
        }

        /// <summary>
        /// An id of 0 means a new booking and leaves every field at its default; any other id fills
        /// the fields from the stored booking.
        /// </summary>
        private void ResumeBooking(int bookingId)
        {
            if (bookingId == 0)
            {
                return;
            }

            var repo = new SQLitePCLKomplettBuchungenRepository();
            var completeBooking = repo.KomplettBuchungHolen(bookingId);

            // Keeps the loaded Buchung so a later save carries its Id.
            SelectedBooking = completeBooking.Buchung;
            _cultureId = completeBooking.Buchung.KulturartId;
            
            // The stored employee rows keep their hours, while the matching employee records are
            // looked up by id for display.
            _selectedBookingEmployees = completeBooking.BuchungMitarbeiter;

            _selectedBookingEmployees.ForEach(bookingEmployee =>
            {
                var employee = _employeesRepository.GetById(bookingEmployee.MitarbeiterId);
                _selectedEmployees.Add(employee);
            });

            _selectedBookingMachines = completeBooking.BuchungMaschinen;

            _selectedBookingMachines.ForEach(bookingMachine =>
            {
                var machine = _machinesRepository.GetById(bookingMachine.MaschineId);
                _selectedMachines.Add(machine);
            });

            completeBooking.BuchungSaetze.ForEach(bookingSet =>
            {
                var set = _saetzeRepository.SatzAnhandSatzIdHolen(bookingSet.SatzId);
                _selectedSets.Add(set);
            });

            // Sets are shown as "Id | Bezeichnung", for example "12 | Winterweizen", which is the
            // same text OnSetsSelected builds.
            var setList = _selectedSets.Select(set => set.Id + " | " + set.Bezeichnung).ToList();

            View.FillSetsTableFrom(setList);
            // Called once here for the sets and again after the operation flags are restored, so
            // the Next button matches the final state.
            CheckNext();

            _area = completeBooking.Buchung.Flaeche;
            View.SetArea(_area.ToString(_numberFormat));

            // Each stored flag turns its button on in the view; the four flags are restored
            // independently.
            _isHarvest = completeBooking.Buchung.IstErnte;
            if (_isHarvest)
            {
                View.ActivateHarvest();
            }

            _isFertilization = completeBooking.Buchung.IstDuengung;
            if (_isFertilization)
            {
                View.ActivateFertilization();
            }

            _isGroundAction = completeBooking.Buchung.IstBodenmassnahme;
            if (_isGroundAction)
            {
                View.ActivateGroundAction();
            }

            _isPlantsProtection = completeBooking.Buchung.IstPflanzenschutz;
            if (_isPlantsProtection)
            {
                View.ActivatePlantsProtection();
            }

            CheckNext();

            _bookingDate = completeBooking.Buchung.Datum;
            View.SetBookingDate(_bookingDate);

            // Stored ground-action and harvest values are loaded even when those operations are
            // off, so their steps open prefilled if they are chosen again.
            _arbeitstiefe = completeBooking.BuchungBodenmassnahme.Arbeitstiefe;
            _arbeitsbreite = completeBooking.BuchungBodenmassnahme.Arbeitsbreite;
            _profitPerHa = (float)completeBooking.BuchungErnte.ErtragProHa;

            _selectedBookingFertilizers = completeBooking.BuchungDuengemittel;
            _selectedBookingFertilizers.ForEach(bookingFertilizer =>
            {
                var fertilizer = _fertilizersRepository.GetById(bookingFertilizer.DuengemittelId);
                _selectedFertilizers.Add(fertilizer);
            });

            _selectedBookingIndicators = completeBooking.BuchungBenutzerindikationen;
            _selectedBookingIndicators.ForEach(bookingIndicator =>
            {
                var indicator = _indicatorsRepository.GetById(bookingIndicator.BenutzerindikationId);
                _selectedIndicators.Add(indicator);
            });

            // Protector rows come from a separate repository queried by the booking's Id, not from
            // the loaded KomplettBuchung.
            _selectedBookingProtectors = _bookingProtectorsRepository.GetBookingProtectorsByBookingId(completeBooking.Buchung.Id);
            _selectedBookingProtectors.ForEach(bookingProtector =>
            {
                var protector = _protectorsRepository.GetProtectorById(bookingProtector.PflanzenschutzmittelId);
                _selectedProtectors.Add(protector);
            });
        }

        /// <summary>
        /// Only asks the view to show the cancel prompt; no presenter state changes here.
        /// </summary>
        private void OnBackRequested()
        {
            View.ShowCancelBookingMessage();
        }

        /// <summary>
        /// The view returns its selections as strings, which the FromString methods turn back into
        /// objects; storing them replaces any earlier lists, and OnNextRequested then moves on to
        /// the next queued step.
        /// </summary>
        private void OnPlantsProtectionDataGathered
            (List<string> selectedIndicators, List<string> selectedBookingIndicators, List<string> selectedProtectors, List<string> selectedBookingProtectors)
        {
            _isPlantsProtection = true;
            _selectedIndicators = selectedIndicators.Select(selectedIndicator => Benutzerindikation.FromString(selectedIndicator)).ToList();
            _selectedBookingIndicators = selectedBookingIndicators.Select(selectedBookingIndicator => BuchungBenutzerindikation.FromString(selectedBookingIndicator)).ToList();
            _selectedProtectors = selectedProtectors.Select(selectedProtector => Pflanzenschutzmittel.FromString(selectedProtector)).ToList();
            _selectedBookingProtectors = selectedBookingProtectors.Select(selectedBookingProtector => BuchungPflanzenschutzmittel.FromString(selectedBookingProtector)).ToList();
            OnNextRequested();
        }

        /// <summary>
        /// Stores the working width and depth, then moves on to the next queued step or, once the
        /// queue is empty, the employees step.
        /// </summary>
        private void OnGroundActionDataGathered(float arbeitsbreite, float arbeitstiefe)
        {
            _isGroundAction = true;
            _arbeitsbreite = arbeitsbreite;
            _arbeitstiefe = arbeitstiefe;
            OnNextRequested();
        }

        /// <summary>
        /// Both fertilizer lists are replaced wholesale, so removing an entry in the step's screen
        /// also removes it from the save.
        /// </summary>
        private void OnFertilizationDataGathered(List<string> selectedFertilizers, List<string> selectedBookingFertilizers)
        {
            _isFertilization = true;
            _selectedFertilizers = selectedFertilizers.Select(selectedFertilizer => Duengemittel.FromString(selectedFertilizer)).ToList();
            _selectedBookingFertilizers = selectedBookingFertilizers.Select(selectedBookingFertilizer => BuchungDuengemittel.FromString(selectedBookingFertilizer)).ToList();
            OnNextRequested();
        }

        /// <summary>
        /// The area is also passed to the fertilization, plants protection and ground action steps
        /// and is saved as Flaeche.
        /// </summary>
        private void OnAreaSelected(float area)
        {
            _area = area;
            View.SetArea(area.ToString());
        }

        private void OnBookingDateSelected(DateTime bookingDate)
        {
            _bookingDate = bookingDate;
            View.SetBookingDate(bookingDate);
        }

        /// <summary>
        /// Only stored, then saved as ErnteJahr.
        /// </summary>
        private void OnYearChanged(int year)
        {
            _harvestYear = year;
        }

        /// <summary>
        /// Stays -1 until a culture is chosen or a booking is loaded, and is passed to the plants
        /// protection step and saved as KulturartId.
        /// </summary>
        private int _cultureId = -1;

        /// <summary>
        /// Choosing a culture immediately opens set selection filtered by that culture id.
        /// </summary>
        private void OnCultureSelected(int cultureId)
        {
            _cultureId = cultureId;
            View.StartSetSelectionActivity(cultureId);
        }

        private void OnDeleteFertilizationDataRequested()
        {
        }

        private void OnDeleteGroundActionDataRequested()
        {
        }

        private void OnDeleteHarvestDataRequested()
        {
        }

        private void OnDeletePlantsProtectionDataRequested()
        {
        }

        private List<Mitarbeiter> _selectedEmployees = new List<Mitarbeiter>();
        private List<BuchungMitarbeiter> _selectedBookingEmployees = new List<BuchungMitarbeiter>();
        private List<Maschine> _selectedMachines = new List<Maschine>();

        private List<BuchungMaschine>
            _selectedBookingMachines = new List<BuchungMaschine>();

        private List<Satz> _selectedSets = new List<Satz>();
        /// <summary>
        /// Stays -1 in this class and is passed as-is to the employees and machines steps.
        /// </summary>
        private int workProcessId = -1;

        private void OnEmployeesSelected(List<string> selectedEmployees, List<string> selectedEmployeesHours
        )
        {
            // Replaces the previous employee selection; the booking rows below are rebuilt to
            // match it.
            _selectedEmployees = selectedEmployees.Select(employee => Mitarbeiter.FromString(employee)).ToList();
            
            // Hours are matched to employees by position, so both lists must be in the same order.
            // If there are more hour entries than employees, the index lookup throws.
            // The hours are NumberFormat text (e.g. "7.5"), so they are read with it too.
            _selectedBookingEmployees = selectedEmployeesHours.Select((hours, index) => 
                new BuchungMitarbeiter {Stunden = float.Parse(hours, _numberFormat), MitarbeiterId = _selectedEmployees[index].Id}).ToList();

            // Machine hours already known, for example from a loaded booking, are handed to the
            // machines step so it opens prefilled.
            var hoursList = _selectedBookingMachines.Select(bookingMachine => bookingMachine.Stunden.ToString(_numberFormat)).ToList();

            View.StartMachinesActivity(workProcessId, _selectedMachines, hoursList);
        }

        /// <summary>
        /// Fertilization can be combined with ground action and plants protection but excludes
        /// harvest, so harvest is taken out of the queue and turned off in the view.
        /// </summary>
        private void OnFertilizationSelected()
        {
            _isFertilization = true;
            AddOperation(MibelioIsWorkingWorkflow.FertilizationSelection);

            _isHarvest = false;
            RemoveOperation(MibelioIsWorkingWorkflow.HarvestSelection);
            View.DeactivateHarvest();
            CheckNext();
        }

        /// <summary>
        /// Removes only this step; other queued steps keep their order.
        /// </summary>
        private void OnFertilizationUnselected()
        {
            _isFertilization = false;
            _operationsList.Remove(MibelioIsWorkingWorkflow.FertilizationSelection);
            View.DeactivateFertilization();
            CheckNext();
        }

        /// <summary>
        /// Ground action excludes harvest just as fertilization does.
        /// </summary>
        private void OnGroundActionSelected()
        {
            _isGroundAction = true;
            AddOperation(MibelioIsWorkingWorkflow.GroundActionSelection);

            _isHarvest = false;
            RemoveOperation(MibelioIsWorkingWorkflow.HarvestSelection);
            View.DeactivateHarvest();

            CheckNext();
        }

        private void OnGroundActionUnselected()
        {
            _isGroundAction = false;
            RemoveOperation(MibelioIsWorkingWorkflow.GroundActionSelection);
            View.DeactivateGroundAction();
            CheckNext();
        }

        /// <summary>
        /// Stores the yield per hectare; since harvest excludes the other operations, the queue is
        /// usually empty here and the employees step follows.
        /// </summary>
        private void OnHarvestDataGathered(float profitPerHa)
        {
            _isHarvest = true;
            _profitPerHa = profitPerHa;
            OnNextRequested();
        }

        /// <summary>
        /// Harvest is exclusive, so all three other steps leave the queue and their buttons turn
        /// off; if sets are chosen, the queue then holds just harvest and Next is enabled.
        /// </summary>
        private void OnHarvestSelected()
        {
            _isHarvest = true;
            AddOperation(MibelioIsWorkingWorkflow.HarvestSelection);

            _isFertilization = false;
            RemoveOperation(MibelioIsWorkingWorkflow.FertilizationSelection);

            _isGroundAction = false;
            RemoveOperation(MibelioIsWorkingWorkflow.GroundActionSelection);

            _isPlantsProtection = false;
            RemoveOperation(MibelioIsWorkingWorkflow.PlantsProtectionSelection);

            View.DeactivateGroundAction();
            View.DeactivateFertilization();
            View.DeactivatePlantsProtection();

            CheckNext();
        }

        private void OnHarvestUnselected()
        {
            _isHarvest = false;
            RemoveOperation(MibelioIsWorkingWorkflow.HarvestSelection);
            View.DeactivateHarvest();
            CheckNext();
        }

        /// <summary>
        /// Plants protection excludes harvest in the same way as the other two combinable
        /// operations.
        /// </summary>
        private void OnPlantsProtectionSelected()
        {
            _isPlantsProtection = true;
            AddOperation(MibelioIsWorkingWorkflow.PlantsProtectionSelection);
            
            _isHarvest = false;
            RemoveOperation(MibelioIsWorkingWorkflow.HarvestSelection);
            View.DeactivateHarvest();

            CheckNext();
        }

        private void OnPlantsProtectionUnselected()
        {
            _isPlantsProtection = false;
            RemoveOperation(MibelioIsWorkingWorkflow.PlantsProtectionSelection);
            View.DeactivatePlantsProtection();
            CheckNext();
        }

        /// <summary>
        /// Next needs at least one queued operation as well as at least one set.
        /// </summary>
        private bool CheckOperations()
        {
            return _operationsList.Any();
        }

        /// <summary>
        /// Queue order is selection order; for example, choosing plants protection and then
        /// fertilization runs plants protection first. A step that is already queued is not added
        /// again.
        /// </summary>
        private void AddOperation(MibelioIsWorkingWorkflow operation)
        {
            if (!_operationsList.Contains(operation))
            {
                _operationsList.Add(operation);
            }
        }

        /// <summary>
        /// Removing a step that is not queued leaves the list unchanged.
        /// </summary>
        private void RemoveOperation(MibelioIsWorkingWorkflow operation)
        {
            _operationsList.Remove(operation);
        }

        private void OnMachinesSelected(List<string> selectedMachines, List<string> selectedMachinesHours
        )
        {
            _selectedMachines = selectedMachines.Select(machine => Maschine.FromString(machine)).ToList();
            // Hours are matched to machines by position, as with employees. This is the last step
            // of the wizard, so the booking is saved right away.
            // The hours are read with NumberFormat, as they were written.
            _selectedBookingMachines = selectedMachinesHours.Select((hours, index) => 
                new BuchungMaschine {Stunden = float.Parse(hours, _numberFormat), MaschineId = _selectedMachines[index].Id}).ToList();

            SaveCompleteBooking();
        }

        /// <summary>
        /// Front-of-queue run: with [Fertilization, PlantsProtection], the first Next opens
        /// fertilization and leaves [PlantsProtection]; its data handler calls this again to open
        /// plants protection, and the next call finds the queue empty and opens the employees step.
        /// </summary>
        private void OnNextRequested()
        {
            if (_operationsList.Any())
            {
                var nextOperation = _operationsList.First();
                _operationsList.Remove(nextOperation);
                StartNextActivity(nextOperation);
                return;
            }

            // Existing employee hours are passed as NumberFormat text so the employees step opens
            // prefilled.
            var hoursList = _selectedBookingEmployees.Select(bookingEmployee => bookingEmployee.Stunden.ToString(_numberFormat)).ToList();
            View.StartEmployeesActivity(workProcessId, _selectedEmployees, hoursList);
        }

        /// <summary>
        /// Each step receives the values stored so far, so revisiting a step shows earlier input;
        /// an operation value not listed here starts nothing.
        /// </summary>
        private void StartNextActivity(MibelioIsWorkingWorkflow nextOperation)
        {
            switch (nextOperation)
            {
                case MibelioIsWorkingWorkflow.FertilizationSelection:
                    View.StartFertilizationActivity(_area, _selectedFertilizers, _selectedBookingFertilizers);
                    break;
                case MibelioIsWorkingWorkflow.PlantsProtectionSelection:
                    View.StartPlantsProtectionActivity(_cultureId, _area, _selectedIndicators, _selectedBookingIndicators, _selectedProtectors, _selectedBookingProtectors);
                    break;
                case MibelioIsWorkingWorkflow.GroundActionSelection:
                    View.StartGroundActionActivity(_area, _arbeitsbreite, _arbeitstiefe);
                    break;
                case MibelioIsWorkingWorkflow.HarvestSelection:
                    View.StartHarvestActivity(_profitPerHa);
                    break;
            }
        }

        /// <summary>
        /// Builds the full booking from the fields. Lists of operations whose flag is off are still
        /// written as they stand.
        /// </summary>
        private void SaveCompleteBooking()
        {
            var completeBooking = new KomplettBuchung();
            completeBooking.BuchungMitarbeiter = _selectedBookingEmployees;
            completeBooking.BuchungMaschinen = _selectedBookingMachines;
            
            // Only set ids are stored per booking; set names come from the sets repository on
            // reload.
            completeBooking.BuchungSaetze = _selectedSets.Select(set => new BuchungSatz {SatzId = set.Id}).ToList();

            var now = DateTime.Now;

            // Subtracts the millisecond part, so 10:15:30.742 becomes 10:15:30.000 plus any
            // sub-millisecond ticks; the booking date is trimmed the same way.
            now = now.AddMilliseconds(-now.Millisecond);
            _bookingDate = _bookingDate.AddMilliseconds(-_bookingDate.Millisecond);

            completeBooking.Buchung = new Buchung
            {
                Flaeche = _area,
                KulturartId = _cultureId,
                IstErnte = _isHarvest,
                IstDuengung = _isFertilization,
                IstBodenmassnahme = _isGroundAction,
                IstPflanzenschutz = _isPlantsProtection,
                Datum = _bookingDate,
                ErnteJahr = _harvestYear,
                Zeitstempel = now,
                IstImportiert = false
            };

            completeBooking.BuchungBodenmassnahme.Arbeitstiefe = _arbeitstiefe;
            completeBooking.BuchungBodenmassnahme.Arbeitsbreite = _arbeitsbreite;
            // A new harvest row is always created, holding 0 unless a yield was entered or loaded.
            completeBooking.BuchungErnte = new BuchungErnte{ErtragProHa = _profitPerHa};
            completeBooking.BuchungDuengemittel = _selectedBookingFertilizers;
            completeBooking.BuchungBenutzerindikationen = _selectedBookingIndicators;
            completeBooking.BuchungPflanzenschutzmittel = _selectedBookingProtectors;

            // For a loaded booking the record keeps its Id; otherwise Id stays at whatever the
            // Buchung initializer sets.
            if (_isBookingSelected)
            {
                completeBooking.Buchung.Id = SelectedBooking.Id;
            }

            var repo = new SQLitePCLKomplettBuchungenRepository();
            try
            {
                repo.KomplettBuchungSpeichern(completeBooking);
            }
            catch (Exception ex)
            {
                // The stored data is as before the save; the wizard stays open, and Next leads
                // through employees and machines to the save again.
                View.ShowSaveError(ex.Message);
                return;
            }

            // Closes the wizard once the save has succeeded.
            View.FinishMibelioIsWorkingActivity();
        }

        /// <summary>
        /// Replaces the whole set selection with the view's list, redraws the table and updates the
        /// Next button.
        /// </summary>
        private void OnSetsSelected(List<string> selectedSets)
        {
            _selectedSets = selectedSets.Select(set => Satz.FromString(set)).ToList();
            var setList = _selectedSets.Select(set => set.Id + " | " + set.Bezeichnung).ToList();

            View.FillSetsTableFrom(setList);

            CheckNext();
        }

        private bool CheckSets()
        {
            return _selectedSets.Any();
        }

        /// <summary>
        /// For example, two sets with an empty queue keep Next disabled, and choosing harvest then
        /// enables it.
        /// </summary>
        private void CheckNext()
        {
            if (CheckSets() && CheckOperations())
            {
                View.EnableNextButton();
            }
            else
            {
                View.DisableNextButton();
            }
        }

        /// <summary>
        /// Set selection starts with choosing a culture; OnCultureSelected then opens the set list.
        /// </summary>
        private void OnSetSelectionRequested()
        {
            View.StartCultureSelectionActivity();
        }

        /// <summary>
        /// Selected indicators, fertilizers and protectors, sent to their steps along with the
        /// matching booking-row lists below.
        /// </summary>
        private List<GalriRo.DataStructures.Benutzerindikation> _selectedIndicators = new List<GalriRo.DataStructures.Benutzerindikation>();
        private List<GalriRo.DataStructures.Duengemittel> _selectedFertilizers = new List<GalriRo.DataStructures.Duengemittel>();
        private List<GalriRo.DataStructures.Pflanzenschutzmittel> _selectedProtectors = new List<GalriRo.DataStructures.Pflanzenschutzmittel>();

        /// <summary>
        /// Booking rows for each operation, saved as they are in SaveCompleteBooking and replaced
        /// whenever a step returns data.
        /// </summary>
        private List<GalriRo.DataStructures.BuchungDuengemittel> _selectedBookingFertilizers = new List<GalriRo.DataStructures.BuchungDuengemittel>();
        private List<GalriRo.DataStructures.BuchungBenutzerindikation> _selectedBookingIndicators = new List<GalriRo.DataStructures.BuchungBenutzerindikation>();
        private List<GalriRo.DataStructures.BuchungPflanzenschutzmittel> _selectedBookingProtectors = new List<GalriRo.DataStructures.BuchungPflanzenschutzmittel>();
    }
}
