/*
 * Lets the user pick an indicator from a spinner and enter an amount and a total amount for it,
 * for a culture and area passed in by the launching Intent. OnCreate wires the widgets, then
 * creates an IndicatorsPresenter and calls Initialize. The activity turns spinner selections,
 * every text change, the keyboard's Done action and the two footer buttons into events, and the
 * presenter drives the screen back through the public Set, Enable and Show methods. The save
 * button starts disabled and is only enabled through EnableNextButton. The activity ends with the
 * chosen indicator's id and amounts, with a cancelled result from the no-indicators dialog, or by
 * a plain Finish.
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
using Android.Views.InputMethods;
using Android.Widget;

using GalriRo.IndicatorsModule;
using GalriRo.InputFilter;

namespace GalriRo
{
    [Activity(Label = "@string/BenIndi_Titel", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Landscape, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class IndicatorsView : Activity, IIndicatorsView
    {
        #region variables

        private Button _buttonBack;
        private Button _buttonSave;
        private EditText _editTextAmount;
        private EditText _editTextParasite;
        private EditText _editTextPause;
        private EditText _editTextTotalAmount;
        private IndicatorsPresenter _indicatorsPresenter;
        private Spinner _spinnerIndicators;
        private TextView _textViewAmount;
        private TextView _textViewArea;
        private TextView _textViewTotalAmount;
        private TextView _textViewUnit1;
        private TextView _textViewUnit2;

        #endregion variables

        #region events

        /// <summary>
        /// The Changed events fire on every text change, programmatic ones included. The Selected
        /// events fire only when the keyboard's Done action is pressed, and they carry the field's
        /// current text.
        /// </summary>
        public event System.Action AmountChanged;
        public event System.Action TotalAmountChanged;
        public event System.Action<string> AmountSelected;
        public event System.Action CancelRequested;
        public event System.Action NextRequested;
        public event System.Action<string> TotalAmountSelected;

        public event System.Action<int> IndicatorSelected;

        #endregion events

        #region methods

        /// <summary>
        /// Finishes without calling SetResult, so the caller sees Android's default cancelled
        /// result and no extras.
        /// </summary>
        public void FinishIndicatorsActivity()
        {
            Finish();
        }

        /// <summary>
        /// Returns the selection under the keys "selectedIndicatorId", "selectedIndicatorAmount"
        /// and "selectedIndicatorTotalAmount" with an Ok result.
        /// </summary>
        public void FinishIndicatorsActivity(int selectedIndicatorId, float selectedIndicatorAmount, float selectedIndicatorTotalAmount)
        {
            Intent intent = new Intent();

            intent.PutExtra("selectedIndicatorId", selectedIndicatorId);
            intent.PutExtra("selectedIndicatorAmount", selectedIndicatorAmount);
            intent.PutExtra("selectedIndicatorTotalAmount", selectedIndicatorTotalAmount);

            SetResult(Android.App.Result.Ok, intent);
            Finish();
        }

        /// <summary>
        /// Both amount fields are asked to drop the keyboard, because it may belong to either one.
        /// The NotAlways flag lets a keyboard that was explicitly forced open stay visible.
        /// </summary>
        public void HideSoftInputFromWindow()
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(Context.InputMethodService);

            inputMethodManager.HideSoftInputFromWindow(_editTextAmount.WindowToken, HideSoftInputFlags.NotAlways);
            inputMethodManager.HideSoftInputFromWindow(_editTextTotalAmount.WindowToken, HideSoftInputFlags.NotAlways);
        }

        /// <summary>
        /// The spinner's item order follows the list, so the position later raised by
        /// IndicatorSelected indexes into this same list.
        /// </summary>
        public void InitializeIndicators(List<string> indicators)
        {
            _spinnerIndicators.Adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSelectableListItem, indicators.ToArray());
        }

        /// <summary>
        /// Setting Text here also raises TextChanged and therefore AmountChanged; this view has no
        /// tag-based suppression.
        /// </summary>
        public void SetAmount(string amount)
        {
            _editTextAmount.Text = amount;
        }

        public void SetParasite(string parasite)
        {
            _editTextParasite.Text = parasite;
        }

        public void SetPause(string pause)
        {
            _editTextPause.Text = pause;
        }

        public void SetTotalAmount(string totalAmount)
        {
            _editTextTotalAmount.Text = totalAmount;
        }

        /// <summary>
        /// One unit string is shown next to both the amount and the total amount.
        /// </summary>
        public void SetUnit(string unit)
        {
            _textViewUnit1.Text = _textViewUnit2.Text = unit;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.BenIndi_IndikatorMaske);
            FindViewsById();

            // Missing extras default to -1 for both the culture id and the area, unlike the 0
            // default on the ground action screen.
            var cultureId = Intent.GetIntExtra("cultureId", -1);
            var area = Intent.GetFloatExtra("area", -1);

            _indicatorsPresenter = new IndicatorsPresenter(this);
            _indicatorsPresenter.CultureId = cultureId;
            _indicatorsPresenter.Area = area;
            _indicatorsPresenter.Initialize();
        }

        private void FindViewsById()
        {
            _spinnerIndicators = FindViewById<Spinner>(Resource.Id.textViewIndicators);
            _spinnerIndicators.ItemSelected += OnIndicatorsItemSelected;

            _textViewAmount = FindViewById<TextView>(Resource.Id.textViewAmount);

            // Inzahlen
            _textViewTotalAmount = FindViewById<TextView>(Resource.Id.textViewTotalAmount);
            _textViewUnit1 = FindViewById<TextView>(Resource.Id.textView_Einheit1);
            _textViewUnit2 = FindViewById<TextView>(Resource.Id.textView_Einheit2);

            _editTextParasite = FindViewById<EditText>(Resource.Id.textViewSchmarotzer);
            _editTextPause = FindViewById<EditText>(Resource.Id.textView_Pause);

            // A single filter array and filter instance are shared by both amount fields.
            var filters = new IInputFilter[] { new DigitsPrecisionInputFilter() };
            _editTextAmount = FindViewById<EditText>(Resource.Id.textViewMenge);
            // The Done IME action makes the keyboard show a Done key, which the EditorAction
            // handlers below test for.
            _editTextAmount.ImeOptions = ImeAction.Done;
            _editTextAmount.EditorAction += OnEditTextAmountEditorAction;
            _editTextAmount.TextChanged += OnEditTextAmountTextChanged;
            _editTextAmount.SetFilters(filters);

            _editTextTotalAmount = FindViewById<EditText>(Resource.Id.textView_Inzahlmenge);
            _editTextTotalAmount.ImeOptions = ImeAction.Done;
            _editTextTotalAmount.EditorAction += OnEditTextTotalAmountEditorAction;
            _editTextTotalAmount.TextChanged += OnEditTextTotalAmountTextChanged;
            _editTextTotalAmount.SetFilters(filters);

            _textViewArea = FindViewById<TextView>(Resource.Id.templateHeader_Flaeche);
            // Shows "0" until the presenter supplies the real area through SetArea.
            _textViewArea.Text = "0";

            _buttonBack = FindViewById<Button>(Resource.Id.templateFooterBtn_Zurueck);
            _buttonBack.Click += OnButtonBackClick;
            _buttonBack.Text = Resources.GetString(Resource.String.SchlepperM_Button_Zurueck);

            _buttonSave = FindViewById<Button>(Resource.Id.templateFooterBtn_Weiter);
            _buttonSave.Click += OnButtonSaveClick;
            _buttonSave.Text = Resources.GetString(Resource.String.AllgemeinM_Button_Speichern);
            // Saving stays blocked until the presenter calls EnableNextButton.
            _buttonSave.Enabled = false;
        }

        private void OnEditTextAmountTextChanged(object sender, TextChangedEventArgs e)
        {
            AmountChanged();
        }

        private void OnEditTextTotalAmountTextChanged(object sender, TextChangedEventArgs e)
        {
            TotalAmountChanged();
        }

        private void OnButtonBackClick(object sender, System.EventArgs e)
        {
            CancelRequested();
        }

        private void OnButtonSaveClick(object sender, System.EventArgs e)
        {
            NextRequested();
        }

        /// <summary>
        /// Other editor actions, such as Next, are ignored, so typing alone never raises
        /// AmountSelected.
        /// </summary>
        private void OnEditTextAmountEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId != ImeAction.Done) return;

            AmountSelected(_editTextAmount.Text);
        }

        private void OnEditTextTotalAmountEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId != ImeAction.Done) return;

            TotalAmountSelected(_editTextTotalAmount.Text);
        }

        /// <summary>
        /// Passes the zero-based spinner position, not an indicator id; mapping it to an id is left
        /// to the event's handler.
        /// </summary>
        private void OnIndicatorsItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            IndicatorSelected(e.Position);
        }

        /// <summary>
        /// Because the dialog is not cancelable, back or an outside tap cannot dismiss it, and the
        /// only way out is OK, which ends the activity with a Canceled result. Show is posted
        /// through RunOnUiThread so the method can be called from a non-UI thread.
        /// </summary>
        public void ShowThereAreNoIndicatorsMessage()
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetMessage(GetString(Resource.String.BenIndi_Msg_Keine_Indikatoren));
            alert.SetPositiveButton(global::Android.Resource.String.Ok, (s, args) =>
            {
                this.SetResult(Result.Canceled);
                this.Finish();
            });
            alert.SetCancelable(false);

            RunOnUiThread(() =>
            {
                alert.Show();
            });
        }

        public void EnableNextButton()
        {
            _buttonSave.Enabled = true;
        }

        public void DisableNextButton()
        {
            _buttonSave.Enabled = false;
        }

        public void SetArea(string area)
        {
            _textViewArea.Text = area;
        }

        #endregion methods
    }
}
