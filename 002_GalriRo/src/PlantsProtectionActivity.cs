/*
 * Hosts the plant-protection booking screen as a passive view: one three-column table for
 * indicators and one for protection agents (PSM), plus the buttons and edit dialogs around them.
 * User actions become events that a PlantsProtectionPresenter subscribes to; the presenter is
 * built in OnCreate from the launching intent's extras. It calls back through the four view
 * interfaces to add, change or remove rows, set the area text, open dialogs and finish. Rows are
 * addressed by position, with column 0 for the name, 1 for the amount and 2 for the total amount.
 * The screen either returns four updated lists as string array extras or finishes without them.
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
using Java.Lang;
using peltator.custom.layout;
using Peltator.Android;
using Peltator.Android.Views;
using GalriRo.CustomViews;
using GalriRo.DataStructures;
using GalriRo.PlantsProtection;
using Exception = System.Exception;
using Object = Java.Lang.Object;
using String = System.String;

namespace GalriRo
{
    /// <summary>
    /// SingleTop reuses this instance when it is already at the top of the task, so in that case
    /// OnCreate and the presenter setup do not run again.
    /// </summary>
    [Activity(
        Label = "@string/PflSchutz_Titel",
        Theme = "@android:style/Theme.Holo.Light",
        LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Landscape
        )]
    public class PlantsProtectionActivity : Activity, IPlantsIndicatorsView, IPlantsProtectorsView, IPlantsProtectionControlView, IPlantsProtectionView
    {
        #region indicators views
        private Button _buttonAdd;
        private Button _buttonCancel;
        private Button _buttonNext;
        private Button _buttonRemove;
        /// <summary>
        /// Indicator rows hold name, amount and total amount, and only the last two cells are
        /// editable.
        /// </summary>
        private peltator.custom.layout.TableLayoutEx _tableIndicators;
        private TextView _textViewColumn1;
        private TextView _textViewColumn2;
        private TextView _textViewColumn3;

        /// <summary>
        /// These events are raised by the click handlers and dialog callbacks below and are invoked
        /// without a null check. The presenter must therefore subscribe before the user can act.
        /// </summary>
        public event Action ButtonAddIndicatorClicked;
        public event Action ButtonRemoveIndicatorClicked;
        public event Action CancelRequested;
        public event Action<int> EditIndicatorAmountClicked;
        public event Action<int> EditIndicatorTotalAmountClicked;
        public event Action<string> IndicatorAmountChanged;
        public event Action<List<int>> IndicatorsDeleted;
        public event Action<int, float, float> IndicatorSelected;
        public event Action<string> IndicatorTotalAmountChanged;
        public event Action NextRequested;

        public void AddIndicator(string name, string amount, string totalAmount)
        {
            // The flags mark which cells are editable. The name is fixed, while amount and total
            // amount respond to clicks, which OnTableIndicatorsCellClick turns into edit events.
            _tableIndicators.AddRow(new []{name, amount, totalAmount}, null, new []{false, true, true});
        }

        public void FillIndicatorsTable(List<BuchungBenutzerindikation> bookingIndicators, string amount, string totalAmount)
        {
        }

        public void RemoveIndicator(int position)
        {
            // The position must be a current row index of the indicator table.
            _tableIndicators.DeleteRow(position);
        }

        public void SetIndicatorAmount(int position, string amount)
        {
            // Column 1 is the amount cell, matching the column order used by AddIndicator.
            _tableIndicators.SetValue(position, 1, amount);
        }

        public void SetIndicatorTotalAmount(int position, string totalAmount)
        {
            // Column 2 holds the total amount.
            _tableIndicators.SetValue(position, 2, totalAmount);
        }

        public void ShowEditIndicatorAmountMessage()
        {
            // The maximum input length comes from a string resource, so that resource must parse
            // as an integer or int.Parse throws before the box is built. Input is limited to
            // decimal numbers.
            var msgBox = new EditMessageBox(this, Resources.GetString(Resource.String.PflSchutz_Indikatoren_Anzahl_bearbeiten),
                               int.Parse(GetString(Resource.String.MaxLaenge_Anzahl)), Resources.GetString(Resource.String.Bestaetigung_OKAY),
                               MessageBoxButton.Okay, InputTypes.ClassNumber | InputTypes.NumberFlagDecimal);
            msgBox.OnButtonClick += (s, editResult) =>
            {
                // Only an OK press with non-empty text reaches the presenter. The text is passed
                // on unparsed, so converting it to a number is left to the subscriber.
                if (editResult.Result != MessageBoxResult.Okay)
                    return;
                if (string.IsNullOrEmpty(editResult.Msg))
                    return;
                IndicatorAmountChanged(editResult.Msg);
            };
        }

        public void ShowEditIndicatorTotalAmountMessage()
        {
            // This follows the same flow as the amount box, but the result goes to
            // IndicatorTotalAmountChanged.
            var msgBox = new EditMessageBox(this, Resources.GetString(Resource.String.PflSchutz_Gesamtmenge_IndikatorenPSM_bearbeiten),
                               int.Parse(GetString(Resource.String.MaxLaenge_Anzahl)), Resources.GetString(Resource.String.Bestaetigung_OKAY),
                               MessageBoxButton.Okay, InputTypes.ClassNumber | InputTypes.NumberFlagDecimal);
            msgBox.OnButtonClick += (s, editResult) =>
            {
                if (editResult.Result != MessageBoxResult.Okay)
                    return;
                if (string.IsNullOrEmpty(editResult.Msg))
                    return;
                IndicatorTotalAmountChanged(editResult.Msg);
            };
        }

        public void ShowIndicatorAmountDialog()
        {
        }

        /// <summary>
        /// This must run after SetContentView, since every FindViewById here looks in the inflated
        /// PflSchutzLayout.
        /// </summary>
        private void FindIndicatorsViewsById()
        {
            _tableIndicators = FindViewById<peltator.custom.layout.TableLayoutEx>(Resource.Id.tableLayoutIndicatorsBooking);
            _tableIndicators.TextSize = GlobalSettings.Instance.TextAppearanceLarge;
            _tableIndicators.CellClick += OnTableIndicatorsCellClick;

            // The headers are fetched as TwoTextView and stored as TextView, so the layout must
            // declare them with that type.
            _textViewColumn1 = FindViewById<TwoTextView>(Resource.Id.textViewColumn1);
            _textViewColumn1.Text = Resources.GetString(Resource.String.PflSchutz_Indikator);
            _textViewColumn2 = FindViewById<TwoTextView>(Resource.Id.textViewColumn2);
            _textViewColumn2.Text = Resources.GetString(Resource.String.PflSchutz_Anzahl);
            _textViewColumn3 = FindViewById<TwoTextView>(Resource.Id.textViewColumn3);
            _textViewColumn3.Text = Resources.GetString(Resource.String.PflSchutz_Gesamtmenge);

            // The header widths set below repeat these values so each heading lines up over its
            // table column.
            _tableIndicators.ColumnWidths = new [] { 320, 160, 160 };

            _textViewColumn1.SetWidth(320);
            _textViewColumn2.SetWidth(160);
            _textViewColumn3.SetWidth(160);

            _buttonCancel = FindViewById<Button>(Resource.Id.buttonCancel);
            _buttonCancel.Click += OnButtonCancelClick;
            _buttonRemove = FindViewById<Button>(Resource.Id.buttonRemove);
            _buttonRemove.Click += OnButtonRemoveClick;
            _buttonRemove.Text = Resources.GetString(Resource.String.PflSchutz_Indikator_entfernen);
            _buttonNext = FindViewById<Button>(Resource.Id.buttonNext);
            _buttonNext.Click += OnButtonNextClick;
            _buttonAdd = FindViewById<Button>(Resource.Id.buttonAdd);
            _buttonAdd.Text = Resources.GetString(Resource.String.PflSchutz_Indikator_hinzufuegen);
            _buttonAdd.Click += OnButtonAddIndicatorClick;
        }

        private void OnButtonAddIndicatorClick(object sender, EventArgs eventArgs)
        {
            ButtonAddIndicatorClicked();
        }

        private void OnButtonCancelClick(object sender, EventArgs eventArgs)
        {
            CancelRequested();
        }

        private void OnButtonNextClick(object sender, EventArgs eventArgs)
        {
            NextRequested();
        }

        private void OnButtonRemoveClick(object sender, EventArgs eventArgs)
        {
            // Every selected row id is passed in one event, and the table decides which rows count
            // as selected.
            IndicatorsDeleted(_tableIndicators.GetSelectedRowIds().ToList());
        }

        private void OnTableIndicatorsCellClick(object sender, Peltator.Android.Views.TableLayoutEx.CellClickEventArgs e)
        {
            // Clicks on column 0, the name, are ignored. Column 1 raises the amount edit and
            // column 2 the total-amount edit, each with the clicked row index.
            if (e.Column == 1)
                EditIndicatorAmountClicked(e.Row);
            else if (e.Column == 2)
                EditIndicatorTotalAmountClicked(e.Row);
        }

        #endregion

        #region protectors views
        /// <summary>
        /// Protection-agent rows use the same three-column layout as the indicator table.
        /// </summary>
        private peltator.custom.layout.TableLayoutEx _tableProtectors;
        private TextView _textViewColumnProtectorAmount;
        private TextView _textViewColumnProtectorName;
        private TextView _textViewColumnProtectorTotalAmount;

        public event Action ButtonAddProtectorClicked;
        public event Action ButtonRemoveProtectorClicked;

        public event Action<int> EditProtectorAmountClicked;
        public event Action<int> EditProtectorTotalAmountClicked;
        public event Action<string> ProtectorAmountChanged;
        public event Action<List<int>> ProtectorsDeleted;

        public event Action<Pflanzenschutzmittel> ProtectorSelected;

        public event Action<string> ProtectorTotalAmountChanged;

        private Button _buttonAddProtector;
        private Button _buttonRemoveProtector;

        public void AddProtector(string name, string amount, string totalAmount)
        {
            // This uses the same editable flags as AddIndicator, so only amount and total amount
            // respond to clicks.
            _tableProtectors.AddRow(new[] {name, amount, totalAmount}, null, new[] {false, true, true});
        }

        public void FillProtectorsTable(List<string> protectors, string amount, string totalAmount)
        {
            
        }

        public void RemoveProtector(int position)
        {
            _tableProtectors.DeleteRow(position);
        }

        public void SetProtectorAmount(int position, string amount)
        {
            _tableProtectors.SetValue(position, 1, amount);
        }

        public void SetProtectorTotalAmount(int position, string totalAmount)
        {
            _tableProtectors.SetValue(position, 2, totalAmount);
        }

        public void ShowEditProtectorAmountMessage()
        {
            // This reuses the indicator title and the length resource. The result goes to
            // ProtectorAmountChanged under the same OK-and-non-empty rule.
            var msgBox = new EditMessageBox(this, Resources.GetString(Resource.String.PflSchutz_Indikatoren_Anzahl_bearbeiten),
                               int.Parse(GetString(Resource.String.MaxLaenge_Anzahl)), Resources.GetString(Resource.String.Bestaetigung_OKAY),
                               MessageBoxButton.Okay, InputTypes.ClassNumber | InputTypes.NumberFlagDecimal);
            msgBox.OnButtonClick += (s, editResult) =>
            {
                if (editResult.Result != MessageBoxResult.Okay)
                    return;
                if (string.IsNullOrEmpty(editResult.Msg))
                    return;
                ProtectorAmountChanged(editResult.Msg);
            };
        }

        public void ShowEditProtectorTotalAmountMessage()
        {
            // Accepted answers go to ProtectorTotalAmountChanged.
            var msgBox = new EditMessageBox(this, Resources.GetString(Resource.String.PflSchutz_Gesamtmenge_IndikatorenPSM_bearbeiten),
                               int.Parse(GetString(Resource.String.MaxLaenge_Anzahl)), Resources.GetString(Resource.String.Bestaetigung_OKAY),
                               MessageBoxButton.Okay, InputTypes.ClassNumber | InputTypes.NumberFlagDecimal);
            msgBox.OnButtonClick += (s, editResult) =>
            {
                if (editResult.Result != MessageBoxResult.Okay)
                    return;
                if (string.IsNullOrEmpty(editResult.Msg))
                    return;
                ProtectorTotalAmountChanged(editResult.Msg);
            };
        }

        /// <summary>
        /// Shows a multi-choice list of the agents' Bezeichnung values. On OK it raises
        /// ProtectorSelected once for each ticked entry.
        /// </summary>
        public void ShowProtectors(List<Pflanzenschutzmittel> protectors)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.PflSchutz_ausfueht_PSM_auswaehlen);

            // The names are built in the same order as protectors, so a list position is also an
            // index into protectors.
            var names = protectors.Select(protector => protector.Bezeichnung).ToList();

            // No item starts checked and the tick handler does nothing; the ticks are read only
            // when OK is pressed.
            builder.SetMultiChoiceItems(names.ToArray(), null, (_, __) => { });
            builder.SetPositiveButton(Resource.String.OK, (sender, e) =>
            {
                var alert = sender as AlertDialog;
                if (alert == null)
                    return;
                // Walks every list row and maps checked positions back to agents. For example,
                // with three agents and rows 0 and 2 ticked, ProtectorSelected fires for
                // protectors[0] and then for protectors[2].
                var positions = alert.ListView.CheckedItemPositions;
                for (int i = 0; i < alert.ListView.Count; i++)
                {
                    if (positions.Get(i))
                    {
                        ProtectorSelected?.Invoke(protectors[i]);
                    }
                }
            });
            // Cancel closes the dialog without raising events. Because SetCancelable(false) blocks
            // back and outside touches, one of the two buttons must be pressed.
            builder.SetNegativeButton(Resource.String.Abbrechen, (_, __) => { });
            builder.SetCancelable(false);
            builder.Show();
        }

        public void ShowProtectorAmountDialog()
        {
        }

        private void FindProtectorsViewsById()
        {
            // Called from OnCreate after FindIndicatorsViewsById. It wires the agent table, its
            // headers and its add and remove buttons.
            _tableProtectors = FindViewById<peltator.custom.layout.TableLayoutEx>(Resource.Id.tableLayoutProtectorsBooking);
            _tableProtectors.TextSize = GlobalSettings.Instance.TextAppearanceLarge;

            _tableProtectors.CellClick += OnTableProtectorsCellClick;

            _textViewColumnProtectorName = FindViewById<TwoTextView>(Resource.Id.textViewColumnProtectorsName);
            _textViewColumnProtectorName.Text = "PSM";
            _textViewColumnProtectorAmount = FindViewById<TwoTextView>(Resource.Id.textViewColumnProtectorsAmount);
            _textViewColumnProtectorAmount.Text = Resources.GetString(Resource.String.PflSchutz_Anzahl);
            _textViewColumnProtectorTotalAmount = FindViewById<TwoTextView>(Resource.Id.textViewColumnProtectorsTotalAmount);
            _textViewColumnProtectorTotalAmount.Text = Resources.GetString(Resource.String.PflSchutz_Gesamtmenge);

            // These are the same widths as the indicator table, so the header widths below must
            // match them.
            _tableProtectors.ColumnWidths = new[] { 320, 160, 160 };

            _textViewColumnProtectorName.SetWidth(320);
            _textViewColumnProtectorAmount.SetWidth(160);
            _textViewColumnProtectorTotalAmount.SetWidth(160);

            _buttonRemoveProtector = FindViewById<Button>(Resource.Id.buttonRemoveProtector);
            _buttonRemoveProtector.Click += OnButtonRemoveProtectorClick;
            _buttonRemoveProtector.Text = "PSM entfernen";
            _buttonAdd = FindViewById<Button>(Resource.Id.buttonAddProtector);
            _buttonAdd.Click += OnButtonAddProtectorClick;
            _buttonAdd.Text = "PSM hinzufügen";
        }

        private void OnTableProtectorsCellClick(object sender, Peltator.Android.Views.TableLayoutEx.CellClickEventArgs e)
        {
            // The same column rule as the indicator table applies: the name column is ignored and
            // columns 1 and 2 raise edit events.
            if (e.Column == 1)
                EditProtectorAmountClicked(e.Row);
            else if (e.Column == 2)
                EditProtectorTotalAmountClicked(e.Row);
        }

        private void OnButtonAddProtectorClick(object sender, EventArgs e)
        {
            ButtonAddProtectorClicked();
        }

        private void OnButtonRemoveProtectorClick(object sender, EventArgs eventArgs)
        {
            // Every selected agent row id is sent in one event.
            ProtectorsDeleted(_tableProtectors.GetSelectedRowIds().ToList());
        }

        #endregion

        #region activity implementation

        private TextView _textViewArea;
        private PlantsProtectionPresenter _plantsProtectionPresenter;

        /// <summary>
        /// Any result other than Ok is dropped before the base call. An Ok result is read as the
        /// indicator chosen in IndicatorsView, whatever the request code. Missing extras default to
        /// id -1 and to 0 for both amounts.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent intent)
        {
            if (resultCode != Result.Ok)
                return;
            base.OnActivityResult(requestCode, resultCode, intent);
            int indicatorId = intent.GetIntExtra("selectedIndicatorId", -1);
            float amount = intent.GetFloatExtra("selectedIndicatorAmount", 0f);
            float totalAmount = intent.GetFloatExtra("selectedIndicatorTotalAmount", 0f);
            IndicatorSelected(indicatorId, amount, totalAmount);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.PflSchutzLayout);
            FindIndicatorsViewsById();
            FindProtectorsViewsById();

            // The area shows 0 until the presenter sets the real value through SetArea.
            _textViewArea = FindViewById<TextView>(Resource.Id.textViewArea);
            _textViewArea.Text = "0";

            // The culture id defaults to -1 and the area to 0 when absent. All four list extras
            // must be present, because ToList on a missing list throws. Each string is rebuilt
            // into its type by that type's FromString.
            int cultureId = Intent.GetIntExtra("cultureId", -1);
            float area = Intent.GetFloatExtra("area", 0);
            var selectedIndicators = Intent.GetStringArrayListExtra("selectedIndicators").ToList().Select(indicator => Benutzerindikation.FromString(indicator)).ToList();
            var selectedBookingIndicators = Intent.GetStringArrayListExtra("selectedBookingIndicators").ToList().Select(bookingIndicator => BuchungBenutzerindikation.FromString(bookingIndicator)).ToList();
            var selectedProtectors = Intent.GetStringArrayListExtra("selectedProtectors").ToList().Select(protector => Pflanzenschutzmittel.FromString(protector)).ToList();
            var selectedBookingProtectors = Intent.GetStringArrayListExtra("selectedBookingProtectors").ToList().Select(bookingProtector => BuchungPflanzenschutzmittel.FromString(bookingProtector)).ToList();

            // The presenter gets this activity as its view and all launch data before
            // InitializeProtectionPresenter runs, so it can fill the screen and subscribe to the
            // events.
            _plantsProtectionPresenter = new PlantsProtectionPresenter(this)
            {
                CultureId = cultureId, 
                Area = area,
                SelectedIndicators = selectedIndicators,
                SelectedBookingIndicators = selectedBookingIndicators,
                SelectedProtectors = selectedProtectors,
                SelectedBookingProtectors = selectedBookingProtectors
            };
            _plantsProtectionPresenter.Area = area;
            _plantsProtectionPresenter.InitializeProtectionPresenter();
        }

        /// <summary>
        /// Returns the four lists under the same extra keys that OnCreate reads, so a caller can
        /// pass them back in to reopen the screen with the same data.
        /// </summary>
        public void FinishPlantsProtectionActivity(List<string> selectedIndicators, List<string> selectedBookingIndicators, List<string> selectedProtectors,
            List<string> selectedBookingProtectors)
        {
            var intent = new Intent();
            intent.PutStringArrayListExtra("selectedIndicators", selectedIndicators);
            intent.PutStringArrayListExtra("selectedBookingIndicators", selectedBookingIndicators);
            intent.PutStringArrayListExtra("selectedProtectors", selectedProtectors);
            intent.PutStringArrayListExtra("selectedBookingProtectors", selectedBookingProtectors);
            SetResult(Result.Ok, intent);
            Finish();
        }

        /// <summary>
        /// Finishes without SetResult, so the caller receives Android's default Canceled result and
        /// no data.
        /// </summary>
        public void FinishPlantsProtectionActivity()
        {
            Finish();
        }

        public void SetArea(string area)
        {
            _textViewArea.Text = area;
        }

        public void ShowCancelMessage()
        {
            // Only Yes ends the screen, with Ok but no intent, so the caller finds none of the
            // list extras. No leaves everything unchanged.
            var msgBox = new CustomMessageBox(this, Resources.GetString(Resource.String.Abbruch_Frage), MessageBoxButton.YesNo);
            msgBox.OnButtonClick += (s, result) =>
            {
                if (result == MessageBoxResult.Yes)
                {
                    SetResult(Result.Ok);
                    Finish();
                }
            };
        }

        /// <summary>
        /// Opens IndicatorsView for a result with request code 0, and its answer comes back through
        /// OnActivityResult.
        /// </summary>
        public void StartIndicatorsActivity(int cultureId, float area)
        {
            var intent = new Intent();
            intent.PutExtra("cultureId", cultureId);
            intent.PutExtra("area", area);
            intent.SetClass(this, typeof(IndicatorsView));
            StartActivityForResult(intent, 0);
        }
        #endregion
    }
}
