/*
 * Collects a planting entry: plot, culture, ilk, set number, valid-since date, work processes, and
 * a three-way calculation among amount, amount per ha and area. OnCreate binds the widgets, then
 * builds a MibelioIsPlantingPresenter with this view and initializes it with the SetId extra.
 * After that, user input leaves mostly as events, and the presenter pushes state back through the
 * Enable, Disable, Set, Initialize and Show methods. Plot, employee and machine choices are made
 * in child activities started with MibelioIsPlantingWorkflow request codes, and OnActivityResult
 * turns their replies into events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using GalriRo.DataStructures;
using GalriRo.InputFilter;
using GalriRo.MibelioIsPlanting;
using Sorte = GalriRo.DataStructures.Sorte;

namespace GalriRo
{
    /// <summary>
    /// Planting entry screen; it is the passive view of MibelioIsPlantingPresenter, raising events for
    /// user input and exposing enable, disable and set methods the presenter drives.
    /// </summary>
    [Activity(Label = "@string/SaatPfl_Titel", LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Landscape, Theme = "@android:style/Theme.Holo.Light")]
    public class MibelioIsPlantingActivity : Activity, IMibelioIsPlantingView
    {
        /// <summary>
        /// Marker put in an EditText's Tag just before the presenter writes its text. The
        /// TextChanged handler treats any non-null Tag as "skip this one change" and clears it.
        /// This keeps values the presenter sets from coming back as AmountChanged,
        /// AmountPerHaChanged or AreaChanged.
        /// </summary>
        private readonly string DontPropagateChangingTag = "DontPropagateChanging";
        private Button _buttonCancel;
        private Button _buttonNext;
        private Button _buttonCalculate;
        private EditText _editTextAmount;
        private EditText _editTextAmountPerHa;
        private EditText _editTextArea;
        private EditText _editTextPlot;
        private EditText _editTextSetNumber;
        private EditText _editTextValidSince;
        private MibelioIsPlantingPresenter _mibelioIsPlantingPresenter;
        private RadioButton _radioButtonAmount;
        private RadioButton _radioButtonAmountPerHa;
        private RadioButton _radioButtonArea;
        private Spinner _spinnerCultures;
        private Spinner _spinnerIlks;
        private Spinner _spinnerWorkProcesses;
        private TextView _textViewArea;
        private TextView _textViewUnit;

        /// <summary>
        /// The three text events carry the raw field text, which may be empty or partial while the
        /// user is still typing.
        /// </summary>
        public event Action<string> AmountChanged;
        public event Action<string> AmountPerHaChanged;
        public event Action<string> AreaChanged;
        public event Action CalculationRequested;
        public event Action CancelRequested;
        /// <summary>
        /// CultureSelected and IlkSelected carry spinner positions. These match the indices of the
        /// lists given to InitializeCultures and InitializeIlks.
        /// </summary>
        public event Action<int> CultureSelected;
        /// <summary>
        /// Both lists come from the employees or machines screen result. The first holds the
        /// selected items as strings; the second holds their hours.
        /// </summary>
        public event Action<List<string>, List<string>> EmployeesSelected;
        public event Action<int> IlkSelected;
        public event Action<List<string>, List<string>> MachinesSelected;
        public event Action NextRequested;
        public event Action PlantingCalculatorStateAmountActivated;
        public event Action PlantingCalculatorStateAmountPerHaActivated;
        public event Action PlantingCalculatorStateAreaActivated;
        public event Action<Parzelle> PlotSelected;
        public event Action<string> SetNumberSelected;
        public event Action<DateTime> ValidSinceSelected;

        public void DisableAmount()
        {
            _editTextAmount.Enabled = false;
        }

        public void DisableAmountPerHa()
        {
            _editTextAmountPerHa.Enabled = false;
        }

        public void DisableAmountPerHaSelection()
        {
            _radioButtonAmountPerHa.Enabled = false;
        }

        public void DisableAmountSelection()
        {
            _radioButtonAmount.Enabled = false;
        }

        public void DisableArea()
        {
            _editTextArea.Enabled = false;
        }

        public void DisableAreaSelection()
        {
            _radioButtonArea.Enabled = false;
        }

        public void DisableCulturesSelection()
        {
            _spinnerCultures.Enabled = false;
        }

        public void DisableIlksSelection()
        {
            _spinnerIlks.Enabled = false;
        }

        public void DisableNextButton()
        {
            _buttonNext.Enabled = false;
        }

        public void EnableAmount()
        {
            _editTextAmount.Enabled = true;
        }

        public void EnableAmountPerHa()
        {
            _editTextAmountPerHa.Enabled = true;
        }

        public void EnableAmountPerHaSelection()
        {
            _radioButtonAmountPerHa.Enabled = true;
        }

        public void EnableAmountSelection()
        {
            _radioButtonAmount.Enabled = true;
        }

        public void EnableArea()
        {
            _editTextArea.Enabled = true;
        }

        public void EnableAreaSelection()
        {
            _radioButtonArea.Enabled = true;
        }

        public void EnableCulturesSelection()
        {
            _spinnerCultures.Enabled = true;
        }

        public void EnableIlksSelection()
        {
            _spinnerIlks.Enabled = true;
        }

        public void EnableNextButton()
        {
            _buttonNext.Enabled = true;
        }

        /// <summary>
        /// Ok tells the starting activity that the entry was completed, not cancelled.
        /// </summary>
        public void FinishMibelioIsPlantingActivity()
        {
            SetResult(Result.Ok);
            Finish();
        }

        /// <summary>
        /// The spinner shows each culture's Bezeichnung in list order. A selected position
        /// therefore indexes the same cultures list.
        /// </summary>
        public void InitializeCultures(List<Kulturart> cultures)
        {
            var culturesDescriptions =
                Enumerable.Select(cultures, culture => culture.Bezeichnung).ToArray();
            _spinnerCultures.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSelectableListItem,
                culturesDescriptions);
        }

        /// <summary>
        /// Same scheme as InitializeCultures: position n in the spinner is ilks[n].
        /// </summary>
        public void InitializeIlks(List<Sorte> ilks)
        {
            var ilksDescriptions =
                Enumerable.Select(ilks, ilk => ilk.Bezeichnung).ToArray();
            _spinnerIlks.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSelectableListItem,
                ilksDescriptions);
        }

        /// <summary>
        /// Only Title is shown. Selection changes on this spinner are not passed on as an event.
        /// </summary>
        public void InitializeWorkProcesses(List<WorkProcess> workProcesses)
        {
            var workProcessesDescription =
                Enumerable.Select(workProcesses, workProcess => workProcess.Title).ToArray();
            _spinnerWorkProcesses.Adapter = new ArrayAdapter<string>(this,
                Android.Resource.Layout.SimpleSelectableListItem, workProcessesDescription);
        }

        /// <summary>
        /// The base call is left out, so Back does not close the screen by itself. It raises
        /// CancelRequested and leaves the decision to the presenter.
        /// </summary>
        public override void OnBackPressed()
        {
            CancelRequested();
        }

        /// <summary>
        /// The Tag must be set before Text. Assigning Text fires TextChanged, and the handler then
        /// consumes the tag instead of raising AmountChanged.
        /// </summary>
        public void SetAmount(string amount)
        {
            _editTextAmount.Tag = DontPropagateChangingTag;
            _editTextAmount.Text = amount;
        }

        /// <summary>
        /// Same tag-before-text order as SetAmount, so the value does not come back as
        /// AmountPerHaChanged.
        /// </summary>
        public void SetAmountPerHa(string amountPerHa)
        {
            _editTextAmountPerHa.Tag = DontPropagateChangingTag;
            _editTextAmountPerHa.Text = amountPerHa;
        }

        /// <summary>
        /// Same tag-before-text order as SetAmount, so the value does not come back as AreaChanged.
        /// </summary>
        public void SetArea(string area)
        {
            _editTextArea.Tag = DontPropagateChangingTag;
            _editTextArea.Text = area;
        }

        /// <summary>
        /// Selecting a position programmatically can itself raise the spinner's ItemSelected, and
        /// so CultureSelected.
        /// </summary>
        public void SetCulture(int position)
        {
            _spinnerCultures.SetSelection(position);
        }

        public void SetIlk(int position)
        {
            _spinnerIlks.SetSelection(position);
        }

        public void SetPlotArea(string plotArea)
        {
            _textViewArea.Text = plotArea;
        }

        public void SetPlotTitle(string plotTitle)
        {
            _editTextPlot.Text = plotTitle;
        }

        /// <summary>
        /// This field has no tag guard, so the text set here is raised again as SetNumberSelected.
        /// </summary>
        public void SetSetNumber(string setNumber)
        {
            _editTextSetNumber.Text = setNumber;
        }

        /// <summary>
        /// The text is later read back with DateTime.Parse in OnValidSinceClick. A value set here
        /// must therefore be parseable in the current culture.
        /// </summary>
        public void SetValidSince(string validSince)
        {
            _editTextValidSince.Text = validSince;
        }

        /// <summary>
        /// Asks for confirmation. OK finishes with Canceled, while the negative button only closes
        /// the dialog. Show is posted with RunOnUiThread so the presenter may call this from
        /// another thread.
        /// </summary>
        public void ShowCancelMessage()
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(GetString(Resource.String.cancelMessage));
            builder.SetPositiveButton(Android.Resource.String.Ok, (sender, args) =>
            {
                SetResult(Result.Canceled);
                Finish();
            });
            builder.SetNegativeButton(Android.Resource.String.Cancel, (sender, args) => { });
            RunOnUiThread(() => builder.Show());
        }

        /// <summary>
        /// A message-only dialog. Like the other messages, it is shown through RunOnUiThread.
        /// </summary>
        public void ShowDivideByZeroMessage()
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(GetString(Resource.String.divizionByZeroMessage));
            builder.SetPositiveButton(Android.Resource.String.Ok, (sender, args) => { });
            RunOnUiThread(() => builder.Show());
        }

        public void ShowTooBigAreaMessage()
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(GetString(Resource.String.toBigAmountMessage));
            builder.SetPositiveButton(Android.Resource.String.Ok, (sender, args) => { });
            RunOnUiThread(() => builder.Show());
        }

        /// <summary>
        /// Each employee is passed as its ToString form, alongside the hours list. The request code
        /// from the workflow enum lets OnActivityResult route the reply.
        /// </summary>
        public void StartEmployeesActivity(int workProcessId, List<Mitarbeiter> selectedEmployees,
            List<string> selectedEmployeesHours)
        {
            var intent = new Android.Content.Intent(this, typeof(EmployeesActivity));
            intent.PutExtra("workProcessId", workProcessId);
            intent.PutStringArrayListExtra("selectedEmployees",
               Enumerable.ToArray(Enumerable.Select(selectedEmployees, employee => employee.ToString())));
            intent.PutStringArrayListExtra("selectedEmployeesHours", selectedEmployeesHours.ToArray());
            StartActivityForResult(intent, (int) MibelioIsPlantingWorkflow.EmployeesSelection);
        }

        /// <summary>
        /// Same scheme as StartEmployeesActivity, with MachinesActivity and the MachinesSelection
        /// request code.
        /// </summary>
        public void StartMachinesActivity(int workProcessId, List<Maschine> selectedMachines,
            List<string> selectedMachinesHours)
        {
            var intent = new Android.Content.Intent(this, typeof(MachinesActivity));
            intent.PutExtra("workProcessId", workProcessId);

            intent.PutStringArrayListExtra("selectedMachines", Enumerable.ToArray(
                Enumerable.Select(selectedMachines, machine => machine.ToString())));
            intent.PutStringArrayListExtra("selectedMachinesHours", selectedMachinesHours);
            StartActivityForResult(intent, (int) MibelioIsPlantingWorkflow.MachinesSelection);
        }

        /// <summary>
        /// Wired to the plot field's Touch event. Acting only on Up means one tap starts one plots
        /// screen, since the Down and Move events of the same gesture are ignored.
        /// </summary>
        public void StartSeedPlantingPlotsActivity(object sender, View.TouchEventArgs e)
        {
            if (e.Event.Action == MotionEventActions.Up)
            {
                var intent = new Android.Content.Intent(this, typeof(MibelioIsPlantingPlotsActivity));
                StartActivityForResult(intent, (int) MibelioIsPlantingWorkflow.PlotsSelection);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Non-Ok results, such as Back in a child screen, are dropped before data is read.
            if (resultCode != Result.Ok) return;
            // The request code is cast back to the MibelioIsPlantingWorkflow value that started
            // the child activity.
            switch ((MibelioIsPlantingWorkflow) requestCode)
            {
                case MibelioIsPlantingWorkflow.PlotsSelection:
                {
                    // "selectedPlot" is the extra that
                    // MibelioIsPlantingPlotsActivity.CloseMibelioIsPlantingPlotsView fills.
                    // Parzelle.FromString turns it back into a plot.
                    var selectedPlot = Parzelle.FromString(data.GetStringExtra("selectedPlot"));
                    PlotSelected(selectedPlot);
                    break;
                }
                case MibelioIsPlantingWorkflow.EmployeesSelection:
                {
                    var selectedEmployees = data.GetStringArrayListExtra("selectedEmployees").ToList();
                    var selectedEmployeesHours = data.GetStringArrayListExtra("selectedPlantingEmployees").ToList();
                    EmployeesSelected(selectedEmployees, selectedEmployeesHours);
                    break;
                }
                case MibelioIsPlantingWorkflow.MachinesSelection:
                {
                    var selectedMachines = data.GetStringArrayListExtra("selectedMachines").ToList();
                    var selectedMachinesHours = data.GetStringArrayListExtra("selectedPlantingMachines").ToList();
                    MachinesSelected(selectedMachines, selectedMachinesHours);
                    break;
                }
            }
        }

        /// <summary>
        /// The widgets are looked up first, then handlers are attached. The presenter is created
        /// last, because its Initialize calls view methods that use these fields.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MibelioIsPlanting);

            _radioButtonAmount = FindViewById<RadioButton>(Resource.Id.MibelioIsPlanting_RadioButton_Aufwand);
            _radioButtonAmountPerHa = FindViewById<RadioButton>(Resource.Id.MibelioIsPlanting_RadioButton_AufwandProHa);
            _radioButtonArea = FindViewById<RadioButton>(Resource.Id.MibelioIsPlanting_RadioButton_Flaeche);
            _editTextAmount = FindViewById<EditText>(Resource.Id.MibelioIsPlanting_EditText_Aufwand);
            _editTextAmountPerHa = FindViewById<EditText>(Resource.Id.MibelioIsPlanting_EditText_AufwandProHa);
            _editTextArea = FindViewById<EditText>(Resource.Id.MibelioIsPlanting_EditText_EditText_Flaeche);
            _editTextPlot = FindViewById<EditText>(Resource.Id.MibelioIsPlanting_EditText_Parzelle);
            _editTextValidSince = FindViewById<EditText>(Resource.Id.MibelioIsPlanting_EditText_GueltigAm);
            _editTextSetNumber = FindViewById<EditText>(Resource.Id.MibelioIsPlanting_EditText_Ordnungsnummer);
            _spinnerCultures = FindViewById<Spinner>(Resource.Id.MibelioIsPlanting_Spinner_Kultur);
            _spinnerIlks = FindViewById<Spinner>(Resource.Id.MibelioIsPlanting_Spinner_Sorte);
            _spinnerWorkProcesses = FindViewById<Spinner>(Resource.Id.MibelioIsPlanting_Spinner_Arbeitsverfahren);
            _buttonCancel = FindViewById<Button>(Resource.Id.MibelioIsPlantingMaster_Button_Cancel);
            _buttonNext = FindViewById<Button>(Resource.Id.MibelioIsPlantingMaster_Button_Next);
            // Next starts disabled; only the presenter's EnableNextButton turns it on.
            _buttonNext.Enabled = false;
            _buttonNext.Click += OnButtonNextClick;
            _buttonCalculate = FindViewById<Button>(Resource.Id.MibelioIsPlanting_Button_Berechnen);
            _buttonCalculate.Click += OnButtonCalculateClick;
            _textViewArea = FindViewById<TextView>(Resource.Id.MibelioIsPlanting_TextView_Flaeche);
            // Valid-since defaults to today's date in short format, which OnValidSinceClick later
            // parses.
            _editTextValidSince.Text = DateTime.Now.ToShortDateString();

            _radioButtonAmount.Click += RadioButtonAmountOnClick;
            _radioButtonAmountPerHa.Click += RadioButtonAmountPerHaOnClick;
            _radioButtonArea.Click += RadioButtonAreaOnClick;
            _editTextAmount.TextChanged += OnEditTextAmountTextChanged;
            _editTextAmountPerHa.TextChanged += OnEditTextAmountPerHaTextChanged;
            _editTextArea.TextChanged += OnEditTextAreaTextChanged;
            _editTextPlot.Touch += StartSeedPlantingPlotsActivity;
            _editTextSetNumber.TextChanged += OnEditTextSetNumberTextChanged;
            _editTextValidSince.Touch += OnValidSinceClick;
            _spinnerCultures.ItemSelected += OnSpinnerCulturesItemSelected;
            _spinnerIlks.ItemSelected += OnSpinnerIlksItemSelected;
            _spinnerWorkProcesses.ItemSelected += OnSpinnerWorkProcessesItemSelected;
            _buttonCancel.Click += OnButtonCancelClick;

            // Only the area field gets these filters: DigitsPrecisionInputFilter and a limit of 8
            // characters.
            IInputFilter[] filters = {new DigitsPrecisionInputFilter(), new InputFilterLengthFilter(8)};
            _editTextArea.SetFilters(filters);

            // SetId defaults to 0 when the starting intent has no such extra.
            var id = Intent.GetIntExtra("SetId", 0);
            _mibelioIsPlantingPresenter = new MibelioIsPlantingPresenter(this);
            _mibelioIsPlantingPresenter.Initialize(id);
        }

        private void OnButtonCalculateClick(object sender, EventArgs e)
        {
            CalculationRequested();
        }

        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            CancelRequested();
        }

        private void OnButtonNextClick(object sender, EventArgs e)
        {
            NextRequested();
        }

        /// <summary>
        /// A non-null Tag means the presenter just wrote this text. The tag is cleared so the next
        /// user edit is reported, and this change is swallowed.
        /// </summary>
        private void OnEditTextAmountPerHaTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (_editTextAmountPerHa.Tag != null)
            {
                _editTextAmountPerHa.Tag = null;
                return;
            }
            AmountPerHaChanged(_editTextAmountPerHa.Text);
        }

        private void OnEditTextAmountTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_editTextAmount.Tag != null)
            {
                _editTextAmount.Tag = null;
                return;
            }
            AmountChanged(_editTextAmount.Text);
        }

        private void OnEditTextAreaTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            if (_editTextArea.Tag != null)
            {
                _editTextArea.Tag = null;
                return;
            }
            AreaChanged(_editTextArea.Text);
        }

        /// <summary>
        /// No tag guard here: every change, including SetSetNumber, is raised with the new text.
        /// </summary>
        private void OnEditTextSetNumberTextChanged(object sender, TextChangedEventArgs e)
        {
            SetNumberSelected(e.Text.ToString());
        }

        private void OnSpinnerCulturesItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            CultureSelected(e.Position);
        }

        private void OnSpinnerIlksItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            IlkSelected(e.Position);
        }

        private void OnSpinnerWorkProcessesItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
        }

        private void OnValidSinceClick(object sender, View.TouchEventArgs e)
        {
            // Down and Move events are ignored, so the picker opens once per tap.
            if (e.Event.Action != MotionEventActions.Up) return;
            var date = DateTime.Parse(_editTextValidSince.Text);
            var year = date.Year;
            // The field's month is one-based, but DatePickerDialog takes a zero-based month; March
            // (3) becomes 2.
            var month = date.Month - 1;
            var day = date.Day;
            new DatePickerDialog(this, ReceiveDatePickerResult, year, month, day).Show();
        }

        /// <summary>
        /// Choosing Amount makes amount the computed value. Its field is locked, the other two are
        /// editable, and the other two radio buttons are unchecked here so only one stays checked.
        /// </summary>
        private void RadioButtonAmountOnClick(object sender, EventArgs eventArgs)
        {
            _editTextAmount.Enabled = false;
            _editTextAmountPerHa.Enabled = true;
            _editTextArea.Enabled = true;

            _radioButtonAmountPerHa.Checked = false;
            _radioButtonArea.Checked = false;
            PlantingCalculatorStateAmountActivated();
        }

        /// <summary>
        /// Choosing AmountPerHa locks that field, unlocks amount and area, and unchecks the other
        /// radio buttons.
        /// </summary>
        private void RadioButtonAmountPerHaOnClick(object sender, EventArgs e)
        {
            _editTextAmount.Enabled = true;
            _editTextAmountPerHa.Enabled = false;
            _editTextArea.Enabled = true;

            _radioButtonAmount.Checked = false;
            _radioButtonArea.Checked = false;
            PlantingCalculatorStateAmountPerHaActivated();
        }

        /// <summary>
        /// Choosing Area locks the area field, unlocks amount and amount per ha, and unchecks the
        /// other radio buttons.
        /// </summary>
        private void RadioButtonAreaOnClick(object sender, EventArgs e)
        {
            _editTextAmount.Enabled = true;
            _editTextAmountPerHa.Enabled = true;
            _editTextArea.Enabled = false;

            _radioButtonAmount.Checked = false;
            _radioButtonAmountPerHa.Checked = false;
            PlantingCalculatorStateAreaActivated();
        }

        /// <summary>
        /// The date the picker returns goes straight to the presenter; the field text is not
        /// updated here.
        /// </summary>
        private void ReceiveDatePickerResult(object sender, DatePickerDialog.DateSetEventArgs args)
        {
            ValidSinceSelected(args.Date);
        }

        public void DisableCalculateButton()
        {
            _buttonCalculate.Enabled = false;
        }

        public void EnableCalculateButton()
        {
            _buttonCalculate.Enabled = true;
        }

        public void RequestFocusEditTextAmountPerHa()
        {
            RequestFocusEditTextCalculation(_editTextAmountPerHa);
        }

        public void RequestFocusEditTextAmount()
        {
            RequestFocusEditTextCalculation(_editTextAmount);
        }

        public void RequestFocusEditTextArea()
        {
            RequestFocusEditTextCalculation(_editTextArea);
        }

        /// <summary>
        /// The soft keyboard is shown only if the field actually took focus. The Implicit flag lets
        /// the system hide it again on its own.
        /// </summary>
        private void RequestFocusEditTextCalculation(EditText editText)
        {
            if (editText.RequestFocus())
            {
                var imm = (Android.Views.InputMethods.InputMethodManager) GetSystemService(InputMethodService);
                imm.ShowSoftInput(editText, Android.Views.InputMethods.ShowFlags.Implicit);
            }
        }
    }
}
