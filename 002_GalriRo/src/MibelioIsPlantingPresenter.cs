/*
 * Drives the planting entry screen by listening to the view's events and holding the current plot,
 * culture, ilk, figures, date, set number, and chosen employees and machines, which it saves
 * together as one complete planting. Of total amount, amount per ha and area, the active
 * PlantingCalculatorState computes one from the other two and writes it back through SetAmount,
 * SetAmountPerHa or SetArea. The flow goes from plot to culture, ilk and figures. Next then opens
 * the employees activity, its answer opens the machines activity, and the machines answer saves
 * the planting and closes the screen. Initialize must run first, and with a nonzero set id it
 * reloads that planting into the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using log4net;

using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo
{
	public class MibelioIsPlantingPresenter : IPlantingCalculatorParameters
	{
		/// <summary>
		/// -1 marks an empty figure; the calculator states throw ArgumentException on it, which the
		/// presenter's Calculate turns into false.
		/// </summary>
		private float _amount = -1;
		private float _amountPerHa = -1;
		private float _area = -1;
		private readonly ILog _logger = LogManager.GetLogger("MibelioIsPlantingPresenter");

		/// <summary>
		/// Cultures as last loaded in OnPlotSelected; view positions passed to OnCultureSelected
		/// index into this list.
		/// </summary>
		private List<Kulturart> _cultures = new List<Kulturart>();
		/// <summary>
		/// Ilks of the selected culture, reloaded on each culture selection; positions passed to
		/// OnIlkSelected index into it.
		/// </summary>
		private List<Sorte> _ilks = new List<Sorte>();
		private string _nummer = string.Empty;
		private readonly IFormatProvider _numberFormat = GlobalSettings.Instance.NumberFormat;
		/// <summary>
		/// Current calculator mode, replaced as a whole by ChangeState through the public
		/// PlantingCalculatorState setter.
		/// </summary>
		private PlantingCalculatorState _plantingCalculatorState;
		/// <summary>
		/// Chosen employees and their hours rows are kept as two lists paired by index, and the two
		/// machine lists below follow the same rule.
		/// </summary>
		private List<Mitarbeiter> _selectedEmployees = new List<Mitarbeiter>();
		private List<Maschine> _selectedMachines = new List<Maschine>();
		private List<PflanzungMitarbeiter> _selectedPlantingEmployees = new List<PflanzungMitarbeiter>();
		private List<PflanzungMaschine> _selectedPlantingMachines = new List<PflanzungMaschine>();

		private Kulturart _selectedCulture;
		/// <summary>
		/// Each selection flag mirrors whether its selection is non-null, set together with it in
		/// the property setter.
		/// </summary>
		private bool _isCulturesSelected;

		private Sorte _selectedIlk;
		private bool _isIlkSelected;

		private Parzelle _selectedPlot;
		private bool _isPlotSelected;

		private Satz _selectedSet;
		private bool _isSetSelected;

		private WorkProcess _selectedWorkProcess;
		private bool _isWorkProcessSelected;

		/// <summary>
		/// Defaults to now; OnValidSinceSelected replaces it with the chosen date, and
		/// ResumePlanting with the stored one.
		/// </summary>
		private DateTime _gueltigVon = DateTime.Now;
		private IMibelioIsPlantingView _view;
		private List<WorkProcess> _workProcesses = new List<WorkProcess>();
		private int workProcessId = -1;

		/// <summary>
		/// Every repository is constructed here for this presenter instead of being passed in.
		/// </summary>
		private readonly IKomplettPflanzungenRepository _pflanzungenRepository = new SQLitePCLPflanzungenRepository();
		private readonly IMachinesRepository _machinesRepository = new SQLitePCLMaschinenRepository();
		private readonly IEmployeesRepository _employeesRepository = new SQLitePCLMitarbeiterRepository();
		private readonly IPlotsRepository _plotsRepository = new SQLitePCLParzellenRepository();
		private readonly IKulturartenRepository _culturesRepository = new SQLitePCLKulturartenRepository();
		private readonly ISortenRepository _ilksRepository = new SQLitePCLSortenRepository();

		public MibelioIsPlantingPresenter(IMibelioIsPlantingView view)
		{
			View = view;
		}

		/// <summary>
		/// Total amount, read by the states through GetAmount; it is set only inside the presenter,
		/// from parsed text.
		/// </summary>
		public float Gesamtmenge
		{
			get { return _amount; }
			private set { _amount = value; }
		}

		public float MengeProHa
		{
			get { return _amountPerHa; }
			private set { _amountPerHa = value; }
		}

		public float Flaeche
		{
			get { return _area; }
			private set { _area = value; }
		}

		/// <summary>
		/// The public setter lets PlantingCalculatorState.ChangeState install a new mode.
		/// </summary>
		public PlantingCalculatorState PlantingCalculatorState
		{
			get { return _plantingCalculatorState; }
			set { _plantingCalculatorState = value; }
		}

		public Kulturart SelectedCulture
		{
			get { return _selectedCulture; }
			private set
			{
				_selectedCulture = value;
				_isCulturesSelected = value != null;
			}
		}

		public Sorte SelectedIlk
		{
			get { return _selectedIlk; }
			set
			{
				_selectedIlk = value;
				_isIlkSelected = value != null;
			}
		}

		public Parzelle SelectedPlot
		{
			get { return _selectedPlot; }
			set
			{
				_selectedPlot = value;
				_isPlotSelected = value != null;
			}
		}

		public Satz SelectedSet
		{
			get { return _selectedSet; }
			set
			{
				_selectedSet = value;
				_isSetSelected = value != null;
			}
		}

		public WorkProcess SelectedWorkProcess
		{
			get { return _selectedWorkProcess; }
			set
			{
				_selectedWorkProcess = value;
				_isWorkProcessSelected = value != null;
			}
		}

		public IMibelioIsPlantingView View
		{
			get { return _view; }
			private set { _view = value; }
		}

		#region IPlantingCalculatorParameters Members

		/// <summary>
		/// These three getters are how the calculator states read the figures; a value of -1 means
		/// the field is empty.
		/// </summary>
		public float GetAmount()
		{
			return Gesamtmenge;
		}

		public float GetAmountPerHa()
		{
			return MengeProHa;
		}

		public float GetArea()
		{
			return Flaeche;
		}

		#endregion
		
		/// <summary>
		/// Order matters: the state must exist and every handler must be attached before
		/// ResumePlanting, because restoring makes view calls such as SetCulture and SetIlk that
		/// can raise events back into this presenter, and OnIlkSelected uses the state.
		/// </summary>
		public void Initialize(int setId)
		{
			_gueltigVon = DateTime.Now;

			View.PlantingCalculatorStateAmountActivated += OnPlantingCalculatorStateAmountActivated;
			View.PlantingCalculatorStateAmountPerHaActivated += OnPlantingCalculatorStateAmountPerHaActivated;
			View.PlantingCalculatorStateAreaActivated += OnPlantingCalculatorStateAreaActivated;

			View.AmountChanged += OnAmountChanged;
			View.AmountPerHaChanged += OnAmountPerHaChanged;
			View.AreaChanged += OnAreaChanged;

			// The state object needs this presenter already built; the state base class casts its
			// parameters back to MibelioIsPlantingPresenter.
			_plantingCalculatorState = new PlantingCalculatorAmountState(this);

			View.CancelRequested += OnCancelRequested;
			View.NextRequested += OnNextRequested;

			View.PlotSelected += OnPlotSelected;
			View.CultureSelected += OnCultureSelected;
			View.IlkSelected += OnIlkSelected;
			View.ValidSinceSelected += OnValidSinceSelected;
			View.EmployeesSelected += OnEmployeesSelected;
			View.MachinesSelected += OnMachinesSelected;
			View.SetNumberSelected += OnSetNumberSelected;
			View.CalculationRequested += OnCalculationRequested;

			_logger.Info("MibelioIsPlantingPresenter is initialized...");

			ResumePlanting(setId);
		}

		/// <summary>
		/// Next is enabled only after a calculation succeeds; any later edit of a figure disables
		/// it again.
		/// </summary>
		private void OnCalculationRequested()
		{
			if (Calculate())
				View.EnableNextButton();
		}

		/// <summary>
		/// Shows the text and stores its parsed value; it is used for calculated results and when
		/// restoring. Text the number format cannot parse throws here, unlike in OnAmountChanged.
		/// </summary>
		public void SetAmount(string amount)
		{
			View.SetAmount(amount);
			Gesamtmenge = Convert.ToSingle(amount, _numberFormat);
		}

		public void SetAmountPerHa(string amountPerHa)
		{
			View.SetAmountPerHa(amountPerHa);
			MengeProHa = Convert.ToSingle(amountPerHa, _numberFormat);
		}

		public void SetArea(string area)
		{
			View.SetArea(area);
			Flaeche = Convert.ToSingle(area, _numberFormat);
		}

		/// <summary>
		/// Formats with the same provider used for parsing, so the Set methods can read the text
		/// back; for example, 3000f becomes "3000".
		/// </summary>
		private string FormatCalculationResult(float calculationResult)
		{
			return calculationResult.ToString(_numberFormat);
		}

		/// <summary>
		/// Empty text resets the figure to -1, while text that fails to parse is swallowed and
		/// leaves the previous value. Either way Next stays disabled until the next successful
		/// calculation.
		/// </summary>
		private void OnAmountChanged(string amount)
		{
			try
			{
				if (!string.IsNullOrEmpty(amount))
					Gesamtmenge = Convert.ToSingle(amount, _numberFormat);
				else
					Gesamtmenge = -1;
			}
			catch (Exception)
			{
				// ignored
			}

			View.DisableNextButton();
		}

		/// <summary>
		/// Same rules as OnAmountChanged, applied to the amount per ha.
		/// </summary>
		private void OnAmountPerHaChanged(string amountPerHa)
		{
			try
			{
				if (!string.IsNullOrEmpty(amountPerHa))
					MengeProHa = Convert.ToSingle(amountPerHa, _numberFormat);
				else
					MengeProHa = -1;
			}
			catch (Exception)
			{
				// ignored
			}

			View.DisableNextButton();
		}

		/// <summary>
		/// Same rules as OnAmountChanged, applied to the area.
		/// </summary>
		private void OnAreaChanged(string area)
		{
			try
			{
				if (!string.IsNullOrEmpty(area))
					Flaeche = Convert.ToSingle(area, _numberFormat);
				else
					Flaeche = -1;
			}
			catch (Exception)
			{
				// ignored
			}

			View.DisableNextButton();
		}

		private void OnCancelRequested()
		{
			View.ShowCancelMessage();
		}

		/// <summary>
		/// The position indexes _cultures as loaded in OnPlotSelected, so a plot must be selected
		/// first.
		/// </summary>
		private void OnCultureSelected(int position)
		{
			SelectedCulture = _cultures[position];

			// Replacing _ilks means positions from an earlier culture no longer apply.
			_ilks = _ilksRepository.GetAll(SelectedCulture.Id);
			View.InitializeIlks(_ilks);
			// A resumed planting gets its own ilk back once its culture's ilks are loaded.
			if (SelectedSet != null)
				View.SetIlk(Math.Max(0, _ilks.FindIndex(ilk => ilk.Id.Equals(SelectedSet.SorteId))));
		}

		/// <summary>
		/// The hours list is paired with the employees by index, so it must have the same order and
		/// be no longer than the employees list.
		/// </summary>
		private void OnEmployeesSelected(List<string> selectedEmployees, List<string> selectedEmployeesHours)
		{
			_logger.Info("########################################################");
			_logger.Info("Employees will be selected...");

			_selectedEmployees = selectedEmployees.Select(employee => Mitarbeiter.FromString(employee)).ToList();

			_logger.Info($"{_selectedEmployees.Count} employees are selected...");

			_selectedPlantingEmployees =
				selectedEmployeesHours.Select((hours, index) => new PflanzungMitarbeiter
				{
					// The hours are NumberFormat text (e.g. "7.5"), so they are read with it too.
					Stunden = float.Parse(hours, _numberFormat),
					MitarbeiterId = _selectedEmployees[index].Id
				}).ToList();

			// Machine hours already held, from an earlier pass or a resumed planting, are handed
			// to the machines activity together with the chosen machines.
			var selectedMachinesHours =
				_selectedPlantingMachines.Select(plantingMachine => plantingMachine.Stunden.ToString(_numberFormat))
					.ToList();

			View.StartMachinesActivity(workProcessId, _selectedMachines, selectedMachinesHours);
			_logger.Info("########################################################");
		}

		private void OnIlkSelected(int position)
		{
			// Choosing an ilk moves focus to the input field that the current mode wants next.
			SelectedIlk = _ilks[position];
			_plantingCalculatorState.RequestFocusEditText();
		}

		/// <summary>
		/// Receiving machines is the last step. Hours pair with machines by index, as they do for
		/// employees, and the planting is saved straight away.
		/// </summary>
		private void OnMachinesSelected(List<string> selectedMachines, List<string> selectedMachinesHours)
		{
			_selectedMachines = selectedMachines.Select(machine => Maschine.FromString(machine)).ToList();
			_selectedPlantingMachines =
				selectedMachinesHours.Select((hours, index) => new PflanzungMaschine
				{
					// Read with NumberFormat, as they were written.
					Stunden = float.Parse(hours, _numberFormat),
					MaschineId = _selectedMachines[index].Id
				}).ToList();

			SaveCompletePlanting();
		}

		/// <summary>
		/// Hands the current employees and their hours, formatted with the number format, to the
		/// employees activity; its answer arrives in OnEmployeesSelected.
		/// </summary>
		private void OnNextRequested()
		{
			var selectedEmployeesHours =
				_selectedPlantingEmployees.Select(plantingEmployee => plantingEmployee.Stunden.ToString(_numberFormat))
					.ToList();

			View.StartEmployeesActivity(workProcessId, _selectedEmployees, selectedEmployeesHours);
		}

		/// <summary>
		/// Each activation installs a new calculator mode, and the new state then focuses its own
		/// first input.
		/// </summary>
		private void OnPlantingCalculatorStateAmountActivated()
		{
			_plantingCalculatorState.ChangeState(PlantingCalculationState.Amount);
		}

		private void OnPlantingCalculatorStateAmountPerHaActivated()
		{
			_plantingCalculatorState.ChangeState(PlantingCalculationState.AmountPerHa);
		}

		private void OnPlantingCalculatorStateAreaActivated()
		{
			_plantingCalculatorState.ChangeState(PlantingCalculationState.Area);
		}

		/// <summary>
		/// Shows the plot's name and area, loads cultures from GetCulturesWithAtLeastOneIlk, and
		/// unlocks culture choice and the three figure inputs. The plot's area later bounds the
		/// entered or computed area.
		/// </summary>
		private void OnPlotSelected(Parzelle selectedPlot)
		{
			SelectedPlot = selectedPlot;
			View.SetPlotTitle(SelectedPlot.Bezeichnung);

			View.SetPlotArea(SelectedPlot.Flaeche.ToString(_numberFormat));

			_cultures = _culturesRepository.GetCulturesWithAtLeastOneIlk();
			View.InitializeCultures(_cultures);

			View.EnableCulturesSelection();
			View.EnableAmountPerHa();
			View.EnableArea();

			View.EnableAmountSelection();
			View.EnableAmountPerHaSelection();
			View.EnableAreaSelection();
		}

		private void OnSetNumberSelected(string number)
		{
			_nummer = number;
		}

		private void OnValidSinceSelected(DateTime validSince)
		{
			_gueltigVon = validSince;
			View.SetValidSince(_gueltigVon.ToShortDateString());
		}

		private void ResumePlanting(int setId)
		{
			// A setId of 0 means a new planting, so nothing is loaded.
			if (setId == 0)
				return;

			var loadedSetWithEmployeesAndMachines = _pflanzungenRepository.KomplettPflanzungHolen(setId);
			SelectedSet = loadedSetWithEmployeesAndMachines.Satz;
			// The plot comes first because OnPlotSelected fills _cultures, which the culture
			// lookup below searches.
			var plot = _plotsRepository.GetById(SelectedSet.ParzelleId);
			OnPlotSelected(plot);

			// Figures go through the Set methods so that the view text and the fields both match
			// the stored set.
			SetArea(SelectedSet.Flaeche.ToString(_numberFormat));
			SetAmount(SelectedSet.Gesamtmenge.ToString(_numberFormat));
			SetAmountPerHa(SelectedSet.MengeProHa.ToString(_numberFormat));
			OnValidSinceSelected(SelectedSet.GueltigVon);
			var selectedIlk = _ilksRepository.GetById(SelectedSet.SorteId);

			var index = _cultures.FindIndex(culture => culture.Id.Equals(selectedIlk.KulturartId));
			View.SetCulture(index);
			// _ilks is filled only when SetCulture makes the view raise CultureSelected; otherwise
			// this search finds nothing, and OnCultureSelected sets the ilk once they are loaded.
			index = _ilks.FindIndex(ilk => ilk.Id.Equals(selectedIlk.Id));
			View.SetIlk(index);
			View.SetSetNumber(SelectedSet.Nummer);

			// Each stored employee and machine row is looked up by id and appended beside its
			// hours row, which keeps both lists paired by index.
			loadedSetWithEmployeesAndMachines.PflanzungMitarbeiter.ForEach(plantingEmployee =>
			{
				var employee = _employeesRepository.GetById(plantingEmployee.MitarbeiterId);
				_selectedEmployees.Add(employee);

				_selectedPlantingEmployees.Add(plantingEmployee);
			});

			loadedSetWithEmployeesAndMachines.PflanzungMaschinen.ForEach(plantingMachine =>
			{
				var machine = _machinesRepository.GetById(plantingMachine.MaschineId);
				_selectedMachines.Add(machine);

				_selectedPlantingMachines.Add(plantingMachine);
			});

			// A restored set counts as calculated, so Next is enabled without a new calculation.
			View.EnableNextButton();
		}

		/// <summary>
		/// Builds the Satz from the current fields. The ilk and the plot must be chosen, because
		/// their Ids are read here.
		/// </summary>
		private void SaveCompletePlanting()
		{
			var completePlanting = new KomplettPflanzung();

			completePlanting.PflanzungMitarbeiter = _selectedPlantingEmployees;
			completePlanting.PflanzungMaschinen = _selectedPlantingMachines;
			completePlanting.Satz = new Satz
			{
				Gesamtmenge = Gesamtmenge,
				MengeProHa = MengeProHa,
				Flaeche = Flaeche,
				SorteId = _selectedIlk.Id,
				ParzelleId = _selectedPlot.Id,
				GueltigVon = _gueltigVon,
				Nummer = _nummer
			};

			// Only a resumed set carries its Id over; a new one keeps the default Id.
			if (_isSetSelected)
				completePlanting.Satz.Id = SelectedSet.Id;


			// Saving happens before the activity is finished, so the screen closes only after
			// KomplettPflanzungSpeichern returns.
			_pflanzungenRepository.KomplettPflanzungSpeichern(completePlanting);

			View.FinishMibelioIsPlantingActivity();
		}

		/// <summary>
		/// All three states use this to report an area larger than the plot.
		/// </summary>
		public void ShowTooBigAreaMessage()
		{
			View.ShowTooBigAreaMessage();
		}

		/// <summary>
		/// Returns true only when a plot is chosen, the inputs pass the state's checks and a result
		/// was written back. Missing inputs come out as false; a zero divisor also shows its message.
		/// </summary>
		private bool Calculate()
		{
			// Pre-checks run before the state's Calculate and post-checks after it, and the result
			// is written back only when both pass. An ArgumentException here comes from a -1
			// input.
			try
			{
				if (_selectedPlot == null)
					return false;

				if (_plantingCalculatorState.CheckViolationsBeforeCalculation())
				{
					_plantingCalculatorState.ShowViolationsMessage();
					return false;
				}

				var calculationResult = _plantingCalculatorState.Calculate();
				var formattedCalculationResult = FormatCalculationResult(calculationResult);

				if (_plantingCalculatorState.CheckViolationsAfterCalculation())
				{
					_plantingCalculatorState.ShowViolationsMessage();
					return false;
				}

				_plantingCalculatorState.SetCalculationResult(formattedCalculationResult);

				return true;
			}
			catch (DivideByZeroException)
			{
				_view.ShowDivideByZeroMessage();
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		/// <summary>
		/// Focus helpers called from the states' RequestFocusEditText.
		/// </summary>
		public void RequestFocusEditTextAmountPerHa()
		{
			_view.RequestFocusEditTextAmountPerHa();
		}

		public void RequestFocusEditTextAmount()
		{
			_view.RequestFocusEditTextAmount();
		}

		public void RequestFocusEditTextArea()
		{
			_view.RequestFocusEditTextArea();
		}

	}
}
