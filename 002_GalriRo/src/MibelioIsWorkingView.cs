/*
 * Runs the Android screen for entering a work booking as a passive view. It binds its widgets,
 * turns user actions into events, and offers methods that the MibelioIsWorkingPresenter created in
 * OnCreate calls to change what is shown. Toggling one of the four switches raises a Selected or
 * Unselected event. The presenter's Activate and Deactivate calls go through the same switches, so
 * they raise those events too whenever the checked state actually changes. Detail input comes from
 * child activities started for a result; OnActivityResult maps each request code back to a
 * workflow step, unpacks the extras and raises the matching event. Confirmation dialogs use
 * CustomMessageBox, which keeps the base dialog and only overrides its two button label resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Peltator.Android;
using GalriRo.DataStructures;
using GalriRo.MibelioIsWorking;
using Switch = Android.Widget.Switch;

namespace GalriRo
{
	/// <summary>
	/// The screen is fixed to landscape. With SingleTop, a new launch while this screen is on top
	/// reuses the instance, so OnCreate, and with it the BookingId lookup, does not run again for
	/// that launch.
	/// </summary>
	[Activity(Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = LaunchMode.SingleTop, Label = "@string/Buchung_Titel")]
	public class MibelioIsWorkingView : Activity, IMibelioIsWorkingView
	{
		private Button _buttonBack;
		private Button _buttonNext;
		private Button _buttonSelectSet;
		private EditText _editTextDate;
		private EditText _editTextYear;
		/// <summary>
		/// Created in OnCreate only after every widget and handler is bound, so whatever the
		/// presenter does during Initialize finds non-null fields.
		/// </summary>
		private MibelioIsWorkingPresenter _mibelioIsWorkingPresenter;
		private Spinner _spinnerWorkProcesses;
		private Switch _switchFertilization;
		private Switch _switchGroundAction;
		private Switch _switchHarvest;
		private Switch _switchPlantsProtection;
		private TableLayout _tableLayoutSets;
		private TextView _textViewArea;

		/// <summary>
		/// Every event below except WorkflowCanceled is invoked without a null check, so each one
		/// needs a handler attached before its widget or child result can fire it.
		/// </summary>
		public event Action<float> AreaSelected;
		public event Action BackRequested;
		public event Action WorkflowCanceled;
		public event Action<DateTime> BookingDateSelected;
		public event Action<int> CultureSelected;
		public event Action DeleteFertilizationDataRequested;
		public event Action DeleteGroundActionDataRequested;
		public event Action DeleteHarvestDataRequested;
		public event Action DeletePlantsProtectionDataRequested;
		public event Action<List<string>, List<string>> EmployeesSelected;
		public event Action FertilizationSelected;
		public event Action FertilizationUnselected;
		public event Action GroundActionSelected;
		public event Action GroundActionUnselected;
		public event Action<float> HarvestDataGathered;
		public event Action HarvestSelected;
		public event Action HarvestUnselected;
		public event Action<List<string>, List<string>> MachinesSelected;
		public event Action NextRequested;
		public event Action PlantsProtectionSelected;
		public event Action PlantsProtectionUnselected;
		public event Action<List<string>> SetsSelected;
		public event Action SetSelectionRequested;
		public event Action<int> WorkProcessSelected;
		public event Action<int> YearChanged;
		public event Action<List<string>, List<string>> FertilizationDataGathered;
		public event Action<float, float> GroundActionDataGathered;
		/// <summary>
		/// The four lists arrive in the order indicators, booking indicators, protectors, booking
		/// protectors, matching the extras read in OnActivityResult.
		/// </summary>
		public event Action<List<string>, List<string>, List<string>, List<string>> PlantsProtectionDataGathered;
		// Aktiviere "Dünger"
		public void ActivateFertilization()
		{
			// Setting Checked fires CheckedChange only when the value changes, so this raises
			// FertilizationSelected when the switch was off and nothing when it was already on;
			// the other Activate methods behave the same way.
			_switchFertilization.Checked = true;
		}

		// Aktiviere "Störende Arbeiten"
		public void ActivateGroundAction()
		{
			_switchGroundAction.Checked = true;
		}

		// Aktiviere "Ernte"
		public void ActivateHarvest()
		{
			_switchHarvest.Checked = true;
		}

		// Aktiviere "Pflanzenschutz"
		public void ActivatePlantsProtection()
		{
			_switchPlantsProtection.Checked = true;
		}

		public void EnableNextButton()
		{
			// Next starts disabled in FindViewsById; this method and DisableNextButton are the
			// only other places that change it.
			_buttonNext.Enabled = true;
		}

		public void DeactivateFertilization()
		{
			// Like the Activate methods, this raises FertilizationUnselected only if the switch
			// was on, so calling it twice produces one event.
			_switchFertilization.Checked = false;
		}

		public void DeactivateGroundAction()
		{
			_switchGroundAction.Checked = false;
		}

		public void DeactivateHarvest()
		{
			_switchHarvest.Checked = false;
		}

		public void DeactivatePlantsProtection()
		{
			_switchPlantsProtection.Checked = false;
		}

		public void DisableNextButton()
		{
			_buttonNext.Enabled = false;
		}

		public void FillSetsTableFrom(List<string> selectedSetsNames)
		{
			// Counts down from the last child to index 1, so removing a row never shifts one that
			// is still to be visited, and index 0 is left in place. Example: with 4 children it
			// removes indexes 3, 2 and 1 and keeps the first child.
			for (int i = _tableLayoutSets.ChildCount - 1; i > 0 /* keine Textview löschen */; i--)
			{
				_tableLayoutSets.RemoveViewAt(i);
			}
			// An empty list leaves only the kept first child in the table.
			foreach (string selectedSet in selectedSetsNames)
			{
				var tableRow = new TableRow(this);

				tableRow.LayoutParameters = new TableLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

				// Passing tableRow as root attaches the inflated item to the row and returns the
				// row, so FindViewById searches inside it for the standard text1 view.
				var textView = (LayoutInflater.Inflate(global::Android.Resource.Layout.SimpleListItem1,
						 tableRow)).FindViewById<TextView>(global::Android.Resource.Id.Text1);

				// Row-level layout params replace the ones from the inflated item so the text
				// fills the row width.
				textView.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
				textView.Text = selectedSet;
				_tableLayoutSets.AddView(tableRow);
			}
		}

		public void FinishMibelioIsPlantingActivity()
		{
			// Returns Result.Ok to the screen that started this one. FinishMibelioIsWorkingActivity
			// finishes without setting a result.
			SetResult(Result.Ok);
			Finish();
		}

		public void OnButtonSelectSetClick(object sender, EventArgs e)
		{
			SetSelectionRequested();
		}

		public void SetArea(string area)
		{
			_textViewArea.Text = area;
		}

		public void SetBookingDate(DateTime bookingDate)
		{
			// Written in the current culture's short date format; OnEditTextDateTouch reads it
			// back with DateTime.Parse under the same culture, so the two formats must stay in
			// step.
			_editTextDate.Text = bookingDate.ToShortDateString();
		}
		public void ShowCancelBookingMessage()
		{
			// Choosing Ok closes the screen without SetResult, so the caller receives
			// Result.Canceled; Cancel raises nothing and leaves the booking open.
			var messageBox = new CustomMessageBox(this, Resources.GetString(Resource.String.No_Arbeitsvorgang_selected), MessageBoxButton.OkCancel);
			messageBox.OnButtonClick += (sender, result) =>
			{
				if (result == MessageBoxResult.Ok)
				{
					Finish();
				}
			};
		}

		public void ShowDeleteFertilizationData()
		{
			// Only Ok raises DeleteFertilizationDataRequested; Cancel raises no event. The ground
			// action, harvest and plants protection variants below follow the same pattern with
			// their own message and event.
			var messageBox = new CustomMessageBox(this, Resources.GetString(Resource.String.No_Duengung_erfassen), MessageBoxButton.OkCancel);
			messageBox.OnButtonClick += (s, result) =>
			{
				if (result == MessageBoxResult.Ok)
				{
					DeleteFertilizationDataRequested();
				}
			};
		}

		public void ShowDeleteGroundActionData()
		{
			var messageBox = new CustomMessageBox(this, Resources.GetString(Resource.String.No_Bodenbearbeitung_erfassen), MessageBoxButton.OkCancel);
			messageBox.OnButtonClick += (s, result) =>
			{
				if (result == MessageBoxResult.Ok)
				{
					DeleteGroundActionDataRequested();
				}
			};
		}

		public void ShowDeleteHarvestData()
		{
			var messageBox = new CustomMessageBox(this, Resources.GetString(Resource.String.No_Ernte_erfassen), MessageBoxButton.OkCancel);
			messageBox.OnButtonClick += (s, result) =>
			{
				if (result == MessageBoxResult.Ok)
				{
					DeleteHarvestDataRequested();
				}
			};
		}

		public void ShowDeletePlantsProtectionData()
		{
			var messageBox = new CustomMessageBox(this, Resources.GetString(Resource.String.No_Pflanzenschutz_erfassen), MessageBoxButton.OkCancel);
			messageBox.OnButtonClick += (s, result) =>
			{
				if (result == MessageBoxResult.Ok)
				{
					DeletePlantsProtectionDataRequested();
				}
			};
		}

		public void ShowSaveError(string message)
		{
			// Uses the message-and-title constructor with the error string as the title, and no
			// button result is listened for.
			new CustomMessageBox(this, message, Resources.GetString(Resource.String.SimpleError));
		}

		public void StartCultureSelectionActivity()
		{
			// Each request code is the MibelioIsWorkingWorkflow value that OnActivityResult
			// switches on, so every Start method has to pass the value of its own step.
			var intent = new Intent(this, typeof(CultureSelectionActivity));
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.CulturesSelection);
		}

		public void StartEmployeesActivity(int workProcessId, List<Mitarbeiter> selectedEmployees, List<string> selectedEmployeesHours)
		{
			var intent = new Intent(this, typeof(EmployeesActivity));
			intent.PutExtra("workProcessId", workProcessId);
			intent.PutStringArrayListExtra("selectedEmployees",
					selectedEmployees.Select(employee => employee.ToString()).ToArray());
			intent.PutStringArrayListExtra("selectedEmployeesHours", selectedEmployeesHours.ToArray());
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.EmployeesSelection);
		}

		public void StartFertilizationActivity(float area, List<Duengemittel> selectedFertilizers, List<BuchungDuengemittel> selectedBookingFertilizers)
		{
			// Starts from an empty Intent and targets the activity later with SetClass, which
			// reaches the same result as the two-argument constructor used elsewhere.
			var intent = new Intent();
			intent.PutExtra("area", area);
			intent.PutStringArrayListExtra("selectedFertilizers",
					selectedFertilizers.Select(fertilizer => fertilizer.ToString()).ToArray());
			intent.PutStringArrayListExtra("selectedBookingFertilizers",
					selectedBookingFertilizers.Select(bookingFertilizer => bookingFertilizer.ToString()).ToArray());
			intent.SetClass(this, typeof(FertilizationActivity));
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.FertilizationSelection);
		}

		// Starte die Bodenmaßnahmen
		public void StartGroundActionActivity(float area, float workWidth, float workDepth)
		{
			var intent = new Intent();
			// OnActivityResult reads workWidth and workDepth back under these same keys, with 0 as
			// the default.
			intent.PutExtra("workWidth", workWidth);
			intent.PutExtra("workDepth", workDepth);
			intent.PutExtra("area", area);
			intent.SetClass(this, typeof(GroundActionView));
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.GroundActionSelection);
		}

		public void StartHarvestActivity(float profitPerHa)
		{
			var intent = new Intent();
			intent.SetClass(this, typeof(HarvestActivity));
			// profitPerHa is also the key read back from the result intent.
			intent.PutExtra("profitPerHa", profitPerHa);
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.HarvestSelection);
		}

		public void StartMachinesActivity(int workProcessId, List<Maschine> selectedMachines, List<string> selectedMachinesHours)
		{
			var intent = new Intent(this, typeof(MachinesActivity));
			intent.PutExtra("workProcessId", workProcessId);
			intent.PutStringArrayListExtra("selectedMachines",
					selectedMachines.Select(machine => machine.ToString()).ToArray());
			intent.PutStringArrayListExtra("selectedMachinesHours", selectedMachinesHours);
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.MachinesSelection);
		}

		public void StartPlantsProtectionActivity(int cultureId, float area, List<Benutzerindikation> selectedIndicators,
				List<BuchungBenutzerindikation> selectedBookingIndicators, List<Pflanzenschutzmittel> selectedProtectors,
				List<BuchungPflanzenschutzmittel> selectedBookingProtectors)
		{
			var intent = new Intent();
			intent.PutExtra("cultureId", cultureId);
			intent.PutExtra("area", area);
			// The four lists are serialized independently with ToString(); OnActivityResult reads
			// the same four keys back.
			intent.PutStringArrayListExtra("selectedIndicators",
					selectedIndicators.Select(indicator => indicator.ToString()).ToArray());
			intent.PutStringArrayListExtra("selectedBookingIndicators",
					selectedBookingIndicators.Select(bookingIndicator => bookingIndicator.ToString()).ToArray());
			intent.PutStringArrayListExtra("selectedProtectors",
					selectedProtectors.Select(protector => protector.ToString()).ToArray());
			intent.PutStringArrayListExtra("selectedBookingProtectors",
					selectedBookingProtectors.Select(bookingProtector => bookingProtector.ToString()).ToArray());
			intent.SetClass(this, typeof(PlantsProtectionActivity));
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.PlantsProtectionSelection);
		}

		public void StartSetSelectionActivity(int cultureId)
		{
			var intent = new Intent(this, typeof(SetsSelectionActivity));
			intent.PutExtra("cultureId", cultureId);
			StartActivityForResult(intent, (int)MibelioIsWorkingWorkflow.SetsSelection);
		}

		// aufgerufen wenn die subactivities fertig ist
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
		{
			// Result.Canceled covers both an explicit cancel and a child closed without setting a
			// result; every other result code falls through to the switch and is treated as a
			// success.
			base.OnActivityResult(requestCode, resultCode, intent);
			if (resultCode == Result.Canceled)
			{
				// WorkflowCanceled is the only event in this class that is checked for a
				// subscriber before it is raised.
				if (WorkflowCanceled != null)
				{
					WorkflowCanceled();
				}
			}
			else
			{
				// The request code is cast back to MibelioIsWorkingWorkflow, so each Start...Activity
				// method has to pass the matching enum value to StartActivityForResult. A code
				// that matches no case is ignored.
				switch ((MibelioIsWorkingWorkflow)requestCode)
				{
					case MibelioIsWorkingWorkflow.CulturesSelection:
						// Kultur auswählen
						var cultureId = intent.GetIntExtra("cultureId", -1);
						// If the result has no cultureId extra, -1 reaches the presenter.
						CultureSelected(cultureId);
						break;
					case MibelioIsWorkingWorkflow.SetsSelection:
						// Schläge auswählen
						var selectedSetsIds = intent.GetIntArrayExtra("selectedSetsIds");
						var selectedSets = intent.GetStringArrayExtra("selectedSets");
						// Sets are reported before the area, so the presenter handles SetsSelected
						// first; a missing area extra arrives as 0.
						SetsSelected(selectedSets.ToList());
						// Fläche bestimmen
						var area = intent.GetFloatExtra("area", 0);
						AreaSelected(area);
						break;
					case MibelioIsWorkingWorkflow.FertilizationSelection:
						// Düngung TL
						var selectedFertilizers = intent.GetStringArrayListExtra("selectedFertilizers");
						var selectedBookingFertilizers = intent.GetStringArrayListExtra("selectedBookingFertilizers");

						// The extras come back as list interfaces, and ToList turns them into the
						// List<string> that the event signatures take.
						FertilizationDataGathered(selectedFertilizers.ToList(), selectedBookingFertilizers.ToList());
						break;
					case MibelioIsWorkingWorkflow.PlantsProtectionSelection:
						// Pflanzenschutz
						var selectedIndicators = intent.GetStringArrayListExtra("selectedIndicators").ToList();
						var selectedBookingIndicators = intent.GetStringArrayListExtra("selectedBookingIndicators").ToList();
						var selectedProtectors = intent.GetStringArrayListExtra("selectedProtectors").ToList();
						var selectedBookingProtectors = intent.GetStringArrayListExtra("selectedBookingProtectors").ToList();
						PlantsProtectionDataGathered(selectedIndicators, selectedBookingIndicators, selectedProtectors,
								selectedBookingProtectors);
						break;
					case MibelioIsWorkingWorkflow.GroundActionSelection:
						// Bodenmaßnahmen
						var workWidth = intent.GetFloatExtra("workWidth", 0);
						var workDepth = intent.GetFloatExtra("workDepth", 0);
						// Missing width or depth extras default to 0.
						GroundActionDataGathered(workWidth, workDepth);
						break;
					case MibelioIsWorkingWorkflow.HarvestSelection:
						//Ernte erfassen
						var profitPerHa = intent.GetFloatExtra("profitPerHa", 0);
						// A missing profitPerHa extra defaults to 0.
						HarvestDataGathered(profitPerHa);
						break;
					case MibelioIsWorkingWorkflow.EmployeesSelection:
						// Mitarbeiter Maschinen
						var selectedEmployees = intent.GetStringArrayListExtra("selectedEmployees").ToList();
						var selectedPlantingEmployees = intent.GetStringArrayListExtra("selectedPlantingEmployees").ToList();
						EmployeesSelected(selectedEmployees, selectedPlantingEmployees);
						break;
					case MibelioIsWorkingWorkflow.MachinesSelection:
						var selectedMachines = intent.GetStringArrayListExtra("selectedMachines").ToList();
						var selectedPlantingMachines = intent.GetStringArrayListExtra("selectedPlantingMachines").ToList();
						MachinesSelected(selectedMachines, selectedPlantingMachines);
						break;
				}
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			// The layout has to be set before FindViewsById, because FindViewById searches the
			// current content view.
			SetContentView(Resource.Layout.activity_arbeit_am_naechsten);
			FindViewsById();

			// A launch intent without BookingId yields 0, which is what Initialize then receives.
			var bookingId = Intent.GetIntExtra("BookingId", 0);
			_mibelioIsWorkingPresenter = new MibelioIsWorkingPresenter(this);
			_mibelioIsWorkingPresenter.Initialize(bookingId);
		}

		// Initialisierung der GUI Felder
		private void FindViewsById()
		{
			// Schalter
			_switchGroundAction = FindViewById<Switch>(Resource.Id.Switch_Bodenarbeiten);
			// The handler is attached before anything sets Checked, so every later change, whether
			// from the user or from the presenter, is reported.
			_switchGroundAction.CheckedChange += SwitchGroundActionOnCheckedChanged;
			// SetPadding takes pixels: 5 above and 5 below, none at the sides.
			_switchGroundAction.SetPadding(0, 5, 0, 5);
			_switchFertilization = FindViewById<Switch>(Resource.Id.switch_fertilization);
			_switchFertilization.CheckedChange += SwitchFertilizationOnCheckedChanged;
			_switchFertilization.SetPadding(0, 5, 0, 5);
			_switchPlantsProtection = FindViewById<Switch>(Resource.Id.switch_plants_protection);
			_switchPlantsProtection.SetPadding(0, 5, 0, 5);
			_switchPlantsProtection.CheckedChange += OnSwitchPlantsProtectionCheckedChanged;
			_switchHarvest = FindViewById<Switch>(Resource.Id.switch_harvest);
			 _switchHarvest.CheckedChange += OnSwitchHarvestCheckedChanged;
			_switchHarvest.SetPadding(0, 5, 0, 5);

			// Buttons
			_buttonNext = FindViewById<Button>(Resource.Id.button_out);
			// Next stays disabled until the presenter calls EnableNextButton.
			_buttonNext.Enabled = false;
			_buttonNext.Click += OnButtonNextClick;
			_buttonBack = FindViewById<Button>(Resource.Id.button_back);
			_buttonBack.Click += OnButtonBackClick;
			_buttonSelectSet = FindViewById<Button>(Resource.Id.button_select_set);
			_buttonSelectSet.Enabled = true;
			_buttonSelectSet.Click += OnButtonSelectSetClick;

			// Table Layouts
			_tableLayoutSets = FindViewById<TableLayout>(Resource.Id.tablelayout_sets);

			// TextViews
			_textViewArea = FindViewById<TextView>(Resource.Id.textview_area);
			// The area shows 0 until SetArea is called.
			_textViewArea.Text = "0";

			// EditTextViews
			_editTextDate = FindViewById<EditText>(Resource.Id.edittext_date);
			// Today's date is written in the same short format that SetBookingDate uses, so the
			// touch handler can parse it.
			_editTextDate.Text = DateTime.Now.ToShortDateString();
			_editTextDate.Touch += OnEditTextDateTouch;
			_editTextYear = FindViewById<EditText>(Resource.Id.edittext_year);
			_editTextYear.Text = DateTime.Now.Year.ToString();
			// Caps the field at four characters, such as 2024; any further characters are rejected
			// by the filter.
			_editTextYear.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(4) });
			// Attached after the initial year text is set, so that assignment does not raise
			// YearChanged.
			_editTextYear.TextChanged += OnEditTextYearTextChanged;

			// Spinner Listen
			_spinnerWorkProcesses = FindViewById<Spinner>(Resource.Id.spinner_work_processes);
			// ItemSelected passes the zero-based position of the chosen entry, not an id, on to
			// WorkProcessSelected.
			_spinnerWorkProcesses.ItemSelected += OnSpinnerWorkProcessesItemSelected;
		}

		private void OnButtonBackClick(object sender, EventArgs e)
		{
			BackRequested();
		}

		private void OnButtonNextClick(object sender, EventArgs e)
		{
			NextRequested();
		}

		private void OnEditTextDateTouch(object sender, View.TouchEventArgs e)
		{
			// Reacting only to Up opens one dialog per tap rather than one for Down and another
			// for Up.
			if (e.Event.Action == MotionEventActions.Up)
			{
				// Parse uses the current culture and throws FormatException when the field text is
				// not a date in that culture.
				var bookingDate = DateTime.Parse(_editTextDate.Text);
				var year = bookingDate.Year;
				// DatePickerDialog counts months from 0, so a stored 15 March opens the picker
				// with month 2 and day 15.
				var month = bookingDate.Month - 1;
				var day = bookingDate.Day;
				new DatePickerDialog(this, ReceiveDatePickerResult, year, month, day).Show();
			}
		}

		private void OnEditTextYearTextChanged(object sender, TextChangedEventArgs e)
		{
			// Empty or non-numeric text is skipped, but partial input still counts: clearing the
			// field and typing 2024 raises YearChanged for 2, 20, 202 and 2024.
			if (int.TryParse(_editTextYear.Text, out var year))
			{
				YearChanged(year);
			}
		}

		private void OnSpinnerWorkProcessesItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			WorkProcessSelected(e.Position);
		}

		private void OnSwitchHarvestCheckedChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if (e.IsChecked)
			{
				HarvestSelected();
			}
			else
			{
				HarvestUnselected();
			}
		}

		private void OnSwitchPlantsProtectionCheckedChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
		{
			if (e.IsChecked)
			{
				PlantsProtectionSelected();
			}
			else
			{
				PlantsProtectionUnselected();
			}
		}
		private void ReceiveDatePickerResult(object sender, DatePickerDialog.DateSetEventArgs args)
		{
			// Only the event is raised here; the date field changes only when the presenter calls
			// SetBookingDate.
			BookingDateSelected(args.Date);
		}

		private void SwitchFertilizationOnCheckedChanged(object sender, CompoundButton.CheckedChangeEventArgs compoundButtonCheckedChangeEventArgs)
		{
			if (compoundButtonCheckedChangeEventArgs.IsChecked)
			{
				FertilizationSelected();
			}
			else
			{
				FertilizationUnselected();
			}
		}

		private void SwitchGroundActionOnCheckedChanged(object sender, CompoundButton.CheckedChangeEventArgs compoundButtonCheckedChangeEventArgs)
		{
			if (compoundButtonCheckedChangeEventArgs.IsChecked)
			{
				GroundActionSelected();
			}
			else
			{
				GroundActionUnselected();
			}
		}

		public void FinishMibelioIsWorkingActivity()
		{
			// No result is set, so the starting activity's OnActivityResult gets Result.Canceled.
			Finish();
		}

		/// <summary>
		/// Reads the switch directly, so the value reflects both user toggles and Activate or
		/// Deactivate calls; the three methods below do the same for their own switches.
		/// </summary>
		public bool IstButtonBodenmassnahmeAktiviert()
		{
			return _switchGroundAction.Checked;
		}

		public bool IstButtonDuengungAktiviert()
		{
			return _switchFertilization.Checked;
		}

		public bool IstButtonPflanzenschutzAktiviert()
		{
			return _switchPlantsProtection.Checked;
		}

		public bool IstButtonErnteAktiviert()
		{
			return _switchHarvest.Checked;
		}
	}

	/// <summary>
	/// Every constructor forwards its arguments unchanged to MessageBox; only DisplayYes and
	/// DisplayNo are overridden.
	/// </summary>
	internal class CustomMessageBox : MessageBox
	{
		public CustomMessageBox(Activity context, string message) : base(context, message)
		{
		}

		/// <summary>
		/// Passes an empty title to the base constructor together with unlockTo.
		/// </summary>
		public CustomMessageBox(Activity context, string message, ScreenOrientation unlockTo) : base(context, message, string.Empty, unlockTo)
		{
		}

		public CustomMessageBox(Activity context, string message, string title) : base(context, message, title)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, ScreenOrientation unlockTo) : base(context, message, title, unlockTo)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, int[] colors) : base(context, message, title, colors)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, int[] colors, ScreenOrientation unlockTo) : base(context, message, title, colors, unlockTo)
		{
		}

		public CustomMessageBox(Activity context, string message, MessageBoxButton button) : base(context, message, button)
		{
		}

		public CustomMessageBox(Activity context, string message, MessageBoxButton button, ScreenOrientation unlockTo) : base(context, message, button, unlockTo)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button) : base(context, message, title, button)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button, ScreenOrientation unlockTo) : base(context, message, title, button, unlockTo)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button, int[] colors) : base(context, message, title, button, colors)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button, int[] colors, ScreenOrientation unlockTo) : base(context, message, title, button, colors, unlockTo)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId) : base(context, message, title, button, iconResId)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId, ScreenOrientation unlockTo) : base(context, message, title, button, iconResId, unlockTo)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId, int[] colors) : base(context, message, title, button, iconResId, colors)
		{
		}

		public CustomMessageBox(Activity context, string message, string title, MessageBoxButton button, int iconResId, int[] colors, ScreenOrientation unlockTo) : base(context, message, title, button, iconResId, colors, unlockTo)
		{
		}

		/// <summary>
		/// Returns the resource id of OkString rather than the text itself, and DisplayNo below
		/// returns the id of CancelString in the same way.
		/// </summary>
		public override int DisplayYes()
		{
			return Resource.String.OkString;
		}

		public override int DisplayNo()
		{
			return Resource.String.CancelString;
		}
	}
}
