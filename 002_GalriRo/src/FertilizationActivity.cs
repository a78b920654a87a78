/*
 * Shows and edits the list of fertilizers booked for an area, one table row per fertilizer with
 * its amount per hectare and its total amount. The activity is a passive view: every button, cell
 * click and dialog entry is turned into an event for the FertilizationPresenter, and the presenter
 * answers by calling the public Show, Set, Fill and Finish methods back. The two lists arrive as
 * strings in the launching intent and go back the same way, under the same extra keys. Changes to
 * the amount fields are flagged with a view tag, so text written by the presenter is not reported
 * back to it as user input.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Peltator.Android.Views;
using GalriRo.CustomViews;
using GalriRo.DataStructures;
using GalriRo.Fertilization;
using System;
using System.Collections.Generic;
using System.Linq;
using peltator.custom.layout;
using Android.Text;
using GalriRo.InputFilter;
using Android.Views.InputMethods;
using System.Text.RegularExpressions;
using Peltator.Android;
using Android.Content.PM;
using Log = Android.Util.Log;

namespace GalriRo
{
    [Activity(
        Theme = "@android:style/Theme.Holo.Light",
        ScreenOrientation = ScreenOrientation.Landscape,
        LaunchMode = LaunchMode.SingleTop,
        Label = "@string/Duengung_Titel"
    )]
    public class FertilizationActivity : Activity, IFertilizationView
    {
        /// <summary>
        /// Only its being non-null matters: the TextChanged handlers test the tag for null and
        /// never compare it with this string.
        /// </summary>
        readonly string DontPropagateChangingTag = "DontPropagateChanging";

        private Button _buttonAdd;
        private Button _buttonCancel;
        private Button _buttonNext;
        private Button _buttonRemove;
        private EditText _editTextAmount;
        private EditText _editTextTotalAmount;
        /// <summary>
        /// Row indexes reported by this table are the positions the presenter gets in
        /// EditAmountRequested, EditTotalAmountRequested and FertilizersDeleted.
        /// </summary>
        private peltator.custom.layout.TableLayoutEx _tableLayout;
        private TextView _textViewArea;
        private TextView _textViewColumn1;
        private TextView _textViewColumn2;
        private TextView _textViewColumn3;
        private FertilizationPresenter _fertilizationPresenter;


        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.TabelleDuengung);

            FindViewsById();

            // The area defaults to 0 when the caller did not put it in the intent.
            var area = Intent.GetFloatExtra("area", 0);

            // Each string is parsed back with Duengemittel.FromString, the reverse of the ToString
            // used in FinishFertilizationActivity, so the list can make the round trip through
            // intents.
            var selectedFertilizers = Intent.GetStringArrayListExtra("selectedFertilizers").ToList()
                .Select(fertilizer => Duengemittel.FromString(fertilizer))
                .ToList();

            var selectedBookingFertilizers = Intent.GetStringArrayListExtra("selectedBookingFertilizers").ToList()
                .Select(bookingFertilizer => BuchungDuengemittel.FromString(bookingFertilizer))
                .ToList();

            // Both lists are assigned before Initialize, so they are already in place when the
            // presenter starts working with the area.
            _fertilizationPresenter = new FertilizationPresenter(this);
            _fertilizationPresenter.SelectedFertilizers = selectedFertilizers;
            _fertilizationPresenter.SelectedBookingFertilizers = selectedBookingFertilizers;
            _fertilizationPresenter.Initialize(area);
        }

        public event Action NextRequested;
        public event Action CancelRequested;
        public event Action ButtonAddClicked;
        public event Action ButtonRemoveClicked;

        /// <summary>
        /// Reuses the extra keys read in OnCreate, so the caller reads the result the same way it
        /// built the request.
        /// </summary>
        public void FinishFertilizationActivity(List<Duengemittel> selectedFertilizers, List<BuchungDuengemittel> selectedBookingFertilizers)
        {
            var resultIntent = new Intent();

            resultIntent.PutStringArrayListExtra("selectedFertilizers", selectedFertilizers
                .Select(fertilizer => fertilizer.ToString())
                .ToList());

            resultIntent.PutStringArrayListExtra("selectedBookingFertilizers", selectedBookingFertilizers
                .Select(bookingFertilizer => bookingFertilizer.ToString())
                .ToList());
            SetResult(Result.Ok, resultIntent);

            Finish();
        }

        public void ShowNoAvailableFertilizersMessage()
        {
            var builder = new AlertDialog.Builder(this);

            builder.SetMessage(GetString(Resource.String.DuengungKeinDuengerMehr));

            builder.SetPositiveButton(Android.Resource.String.Ok, (s, args) => {
                // Just close the dialog
            });

            // Building the dialog needs no UI thread, but showing it does; with RunOnUiThread the
            // presenter may call this from any thread.
            RunOnUiThread(() =>
            {
                builder.Show();
            });
        }

        public void ShowAllFertilizersSelectedMessage()
        {
            var builder = new AlertDialog.Builder(this);

            builder.SetMessage(GetString(Resource.String.Duengung_AlleDuengeselectiert));

            builder.SetPositiveButton(Android.Resource.String.Ok, (s, args) => {
                // Just close the dialog
            });

            RunOnUiThread(() =>
            {
                builder.Show();
            });
        }

        public event Action<Duengemittel> FertilizerSelected;
        public event Action<List<int>> FertilizersSelected;

        /// <summary>
        /// The order of availableFertilizers fixes the positions reported by FertilizersSelected,
        /// so the presenter must map them back against the same list.
        /// </summary>
        public void ShowFertilizersForSelection(List<Duengemittel> availableFertilizers)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.Duengung_Produkt);

            builder.SetMultiChoiceItems(
                availableFertilizers.Select(v => v.Bezeichnung).ToArray(), null, delegate { }
            );

            builder.SetPositiveButton(Resource.String.btn_yesRecord, (s, args) => {
                // The click sender is the dialog itself; the cast gives access to its ListView,
                // and the handler does nothing if the sender is of another type.
                var dialog = s as AlertDialog;
                if (dialog == null)
                {
                    return;
                }

                var selectedItems = new List<int>();
                // CheckedItemPositions can hold keys whose value is false, for example an item
                // checked and then unchecked, so only true values count. Checking rows 0 and 2
                // after toggling row 1 on and off gives the list [0, 2].
                var sparseArray = dialog.ListView.CheckedItemPositions;

                for (int i = 0; i < sparseArray.Size(); i++)
                {
                    if (sparseArray.ValueAt(i))
                    {
                        selectedItems.Add(sparseArray.KeyAt(i));
                    }
                }

                FertilizersSelected(selectedItems);
            });

            // The empty handler only closes the dialog, so nothing is reported to the presenter.
            builder.SetNegativeButton(Resource.String.btn_noRecord, (a, args) => {

            });

            // Back or a touch outside cannot close the dialog, so it ends only through one of its
            // two buttons.
            builder.SetCancelable(false);
            builder.Show();
        }

        /// <summary>
        /// The two amount fields are created here, and only here, so SetAmount, SetTotalAmount and
        /// HideSoftInputFromWindow can be used only after this dialog has been built.
        /// </summary>
        public void ShowAmountDialog()
        {
            var view = LayoutInflater.From(this).Inflate(
                Resource.Layout.DuengemittelMengeDialog, null
            );

            // One filter instance serves both fields, so both accept input of the same form.
            IInputFilter[] inputFilters = {
                new DigitsPrecisionInputFilter()
            };

            _editTextAmount = view.FindViewById<EditText>(Resource.Id.editTextAmountPerHa);

            // Done on the keyboard raises the same events as typing, through the EditorAction
            // handlers below.
            _editTextAmount.ImeOptions = ImeAction.Done;
            _editTextAmount.EditorAction += OnEditTextAmountEditorAction;
            _editTextAmount.TextChanged += OnEditTextAmountTextChanged;
            _editTextAmount.SetFilters(inputFilters);

            _editTextTotalAmount = view.FindViewById<EditText>(Resource.Id.editTextTotalAmount);

            _editTextTotalAmount.ImeOptions = ImeAction.Done;
            _editTextTotalAmount.EditorAction += OnEditTextAmountSumEditorAction;
            _editTextTotalAmount.TextChanged += OnEditTextTotalAmountTextChanged;
            _editTextTotalAmount.SetFilters(inputFilters);

            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(Resource.String.Menge);
            builder.SetView(view);

            builder.SetPositiveButton(Resource.String.btn_yesRecord, (s, args) => {
                AmountSelectionApproved();
            });

            builder.SetCancelable(false);
            builder.Show();
        }

        /// <summary>
        /// Setting Text from SetTotalAmount raises this handler at once. The tag set just before
        /// the change is cleared here, and the event is skipped, so only typing by the user reaches
        /// the presenter.
        /// </summary>
        private void OnEditTextTotalAmountTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_editTextTotalAmount.Tag != null)
            {
                _editTextTotalAmount.Tag = null;
                return;
            }

            TotalAmountSelected(_editTextTotalAmount.Text);
        }

        private void OnEditTextAmountTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_editTextAmount.Tag != null)
            {
                _editTextAmount.Tag = null;
                return;
            }

            AmountSelected(_editTextAmount.Text);
        }

        public event Action<string> AmountSelected;
        public event Action<string> TotalAmountSelected;

        /// <summary>
        /// Marks the field before writing, so that OnEditTextAmountTextChanged drops the change it
        /// is about to cause.
        /// </summary>
        public void SetAmount(string amount)
        {
            _editTextAmount.Tag = DontPropagateChangingTag;
            _editTextAmount.Text = amount;
        }

        public void SetTotalAmount(string totalAmount)
        {
            _editTextTotalAmount.Tag = DontPropagateChangingTag;
            _editTextTotalAmount.Text = totalAmount;
        }

        public event Action AmountSelectionApproved;

        /// <summary>
        /// The two lists are paired by index, so selectedBookingFertilizers needs at least as many
        /// items as selectedFertilizers. The Duengemittel object goes in as the row's value, and
        /// the bool array is given per column: false for the name and true for the two amount
        /// columns.
        /// </summary>
        public void FillFertilizersTable(List<Duengemittel> selectedFertilizers, List<BuchungDuengemittel> selectedBookingFertilizers)
        {
            for (int i = 0; i < selectedFertilizers.Count; i++)
            {
                _tableLayout.AddRow(
                    new string[] {
                        selectedFertilizers[i].Bezeichnung,
                        selectedBookingFertilizers[i].MengeProHa.ToString(),
                        selectedBookingFertilizers[i].Gesamtmenge.ToString()
                    },
                    selectedFertilizers[i],
                    new bool[] { false, true, true }
                );
            }
        }

        public void ShowFertilizersWithoutAmountAddedMessage()
        {
            Toast.MakeText(this, Resource.String.Duengung_Warnung, ToastLength.Long).Show();
        }

        public event Action<int> EditAmountRequested;

        public event Action<int> EditTotalAmountRequested;

        public void ShowEditAmountMessage()
        {
            // The maximum input length comes from a string resource that is parsed as an integer,
            // and the input type allows only decimal numbers.
            var messageBox = new EditMessageBox(this, GetString(Resource.String.Menge), int.Parse(GetString(Resource.String.MaxEingabeLaenge)), this.Resources.GetString(Resource.String.Duengemittel), MessageBoxButton.OkAbort, Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal);
            messageBox.OnButtonClick += (s, result) =>
            {
                // An empty entry is ignored, as on the plant protection screen: float.Parse would
                // throw on it.
                if (result.Result != MessageBoxResult.Ok || string.IsNullOrEmpty(result.Msg))
                {
                    return;
                }

                AmountEdited(result.Msg);
            };
        }

        public void ShowEditTotalAmountMessage()
        {
            var messageBox = new EditMessageBox(this, GetString(Resource.String.Menge), int.Parse(GetString(Resource.String.MaxEingabeLaenge)), this.Resources.GetString(Resource.String.Duengemittel), MessageBoxButton.OkAbort, Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal);
            messageBox.OnButtonClick += (s, result) =>
            {
                // An empty entry is ignored, as on the plant protection screen: float.Parse would
                // throw on it.
                if (result.Result != MessageBoxResult.Ok || string.IsNullOrEmpty(result.Msg))
                {
                    return;
                }

                TotalAmountEdited(result.Msg);
            };
        }

        public event Action<string> AmountEdited;

        public event Action<string> TotalAmountEdited;

        /// <summary>
        /// Columns 1 and 2 are the per hectare and total amount columns set up in FindViewsById;
        /// column 0 keeps the name.
        /// </summary>
        public void SetEditedAmounts(int editPosition, string amount, string totalAmount)
        {
            _tableLayout.SetValue(editPosition, 1, amount);
            _tableLayout.SetValue(editPosition, 2, totalAmount);
        }

        public void CancelFertilizationActivity()
        {
            SetResult(Result.Canceled);
            Finish();
        }

        public void SetArea(string area)
        {
            _textViewArea.Text = area;
        }

        public event Action<List<int>> FertilizersDeleted;

        /// <summary>
        /// The positions are the row ids taken from the table in OnButtonRemoveClick, handed back
        /// by the presenter.
        /// </summary>
        public void ClearFertilizersTable(List<int> selectedPositions)
        {
            _tableLayout.DeleteRow(selectedPositions.ToArray());
        }

        private void FindViewsById()
        {
            _tableLayout = FindViewById<peltator.custom.layout.TableLayoutEx>(Resource.Id.tableLayout);
            // The table text size comes from the app-wide settings instead of the layout.
            _tableLayout.TextSize = GlobalSettings.Instance.TextAppearanceLarge;
            _tableLayout.CellClick += OnTableCellClick;
            _tableLayout.RowSelectionChanged += OnSelectedRowChanged;

            _textViewArea = FindViewById<TextView>(Resource.Id.tv_Fläche);
            _textViewArea.Text = "0";

            _textViewColumn1 = FindViewById<TwoTextView>(Resource.Id.textViewColumn1);
            _textViewColumn1.Text = Resources.GetString(Resource.String.Duengung_Produkt);

            _textViewColumn2 = FindViewById<TwoTextView>(Resource.Id.textViewColumn2);
            _textViewColumn2.Text = Resources.GetString(Resource.String.Duengung_MengeHa);

            _textViewColumn3 = FindViewById<TwoTextView>(Resource.Id.textViewColumn3);
            _textViewColumn3.Text = Resources.GetString(Resource.String.Duengung_MengeGes);

            // The same widths are given to the table columns and to the three header views, so the
            // headers stay lined up over the columns.
            _tableLayout.ColumnWidths = new int[] { 320, 160, 160 };
            _textViewColumn1.SetWidth(320);
            _textViewColumn2.SetWidth(160);
            _textViewColumn3.SetWidth(160);

            _buttonCancel = FindViewById<Button>(Resource.Id.buttonCancel);
            _buttonCancel.Click += OnButtonCancelClick;

            _buttonRemove = FindViewById<Button>(Resource.Id.buttonRemove);
            _buttonRemove.Click += OnButtonRemoveClick;

            _buttonRemove.Text = Resources.GetString(Resource.String.DuengungLoeschen);

            _buttonNext = FindViewById<Button>(Resource.Id.buttonNext);
            _buttonNext.Click += OnButtonNextClick;

            _buttonAdd = FindViewById<Button>(Resource.Id.buttonAdd);
            _buttonAdd.Click += OnButtonAddClick;

            _buttonAdd.Text = Resources.GetString(Resource.String.Business_Add_Button);

            RegisterForContextMenu(_buttonAdd);
        }

        private void OnButtonAddClick(object sender, EventArgs e)
        {
            ButtonAddClicked();
        }

        private void OnButtonRemoveClick(object sender, EventArgs e)
        {
            // Sends the ids of all rows selected in the table; the rows are removed only when the
            // presenter calls ClearFertilizersTable.
            FertilizersDeleted(_tableLayout.GetSelectedRowIds().ToList());
        }

        private void OnButtonCancelClick(object sender, EventArgs e)
        {
            CancelRequested();
        }

        private void OnButtonNextClick(object sender, EventArgs e)
        {
            NextRequested();
        }

        private void OnEditTextAmountEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId != ImeAction.Done)
            {
                return;
            }

            AmountSelected(_editTextAmount.Text);
        }

        private void OnEditTextAmountSumEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId != ImeAction.Done)
            {
                return;
            }

            TotalAmountSelected(_editTextTotalAmount.Text);
        }

        
        /// <summary>
        /// Hides the keyboard for both dialog fields, because either one may hold the focus when
        /// the dialog closes.
        /// </summary>
        public void HideSoftInputFromWindow()
        {
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            imm.HideSoftInputFromWindow(_editTextAmount.WindowToken, HideSoftInputFlags.NotAlways);
            imm.HideSoftInputFromWindow(_editTextTotalAmount.WindowToken, HideSoftInputFlags.NotAlways);
        }

        private void OnSelectedRowChanged(object sender, Peltator.Android.Views.TableLayoutEx.SelectionEventArgs e)
        {
        }

        /// <summary>
        /// Column 0, the fertilizer name, gets no edit dialog; columns 1 and 2 open the per hectare
        /// and total amount editors for the clicked row.
        /// </summary>
        private void OnTableCellClick(object sender, Peltator.Android.Views.TableLayoutEx.CellClickEventArgs e)
        {
            if (e.Column == 1)
            {
                EditAmountRequested(e.Row);
                return;
            }

            if (e.Column == 2)
            {
                EditTotalAmountRequested(e.Row);
                return;
            }
        }

        private bool ValidateDecimalNumber(string number)
        {
            return new Regex("^\\d+([.]+\\d+|\\d*)$")
                .Match(number)
                .Success;
        }
    }
}
