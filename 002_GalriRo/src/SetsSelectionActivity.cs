/*
 * Shows the sets available for a culture as a multi-select checked list, with an auto-complete box
 * for finding a set by name. Every user action is handed to a SetsSelectionPresenter as an event.
 * The presenter is built in OnCreate with the culture id from the launching intent and drives the
 * view back through ISetsSelectionView, supplying names, sort rules and area text and deciding
 * when to finish. The screen ends either with the chosen names, their ids and the area as extras,
 * or with Canceled.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalriRo.SetsSelection;
using Exception = System.Exception;

namespace GalriRo
{
    [Activity(Label = "Satz-Auswahl", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Landscape)]
    public class SetsSelectionActivity : ListActivity, ISetsSelectionView
    {
        private SetsSelectionPresenter _setsSelectionPresenter;

        public event System.Action CancelRequested;
        public event System.Action NextRequested;
        public event System.Action<int> SetSelected;
        public event System.Action SortRulesRequested;
        public event System.Action<int> SortRequested;

        private Button _buttonCancel;
        private Button _buttonNext;
        private TextView _textViewArea;
        private AutoCompleteTextView _autoCompleteSets;
        /// <summary>
        /// Kept so that a name picked in the filtered auto-complete list can be mapped back to its
        /// row in the full list.
        /// </summary>
        private string[] _setNames;
        
        public void CancelSetSelectionActivity()
        {
            Intent intent = new Intent();
            SetResult(Result.Canceled, intent);
            Finish();
        }

        public void FinishSetSelectionActivity(List<string> selectedSets, List<int> selectedSetsIds, float area)
        {
            Intent intent = new Intent();
            intent.PutExtra("selectedSets", selectedSets.ToArray());
            intent.PutExtra("selectedSetsIds", selectedSetsIds.ToArray());
            intent.PutExtra("area", area);
            SetResult(Result.Ok, intent);
            Finish();
        }

        public void InitializeSets(string[] setNames)
        {
            _setNames = setNames;
            // The list and the auto-complete box are built from the same array, so a list position
            // equals an index into setNames.
            ListAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItemChecked, setNames);

            _autoCompleteSets.Adapter = new ArrayAdapter(this, Android.Resource.Layout.SimpleDropDownItem1Line, setNames);
        }

        public void InitializeSortRules(string[] sortRules)
        {
            var sortAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SelectDialogItem, sortRules);
            // Picking an entry raises SortRequested with that entry's index in sortRules.
            new AlertDialog.Builder(this).SetAdapter(sortAdapter, (s, e) => { SortRequested(e.Which); }).SetTitle("Sortieren").Show();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Item id 0 is the id that OnOptionsItemSelected matches.
            menu.Add(0, 0, 0, "Sortieren");
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case 0:
                    SortRulesRequested();
                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        public void SetArea(string area)
        {
            _textViewArea.Text = area;
        }

        public void ShowThereAreNoSetForSelectedCultureMessage()
        {
            var alert = new AlertDialog.Builder(this);
            alert.SetTitle("Für ausgewählte Kulturart sind keine Sätze vorhanden.");
            // OK goes through CancelRequested, so the presenter rather than the view ends the
            // screen. Because the dialog is not cancelable, OK is the only way out.
            alert.SetPositiveButton(Resource.String.OK, (s, args) => { CancelRequested(); });
            alert.SetCancelable(false);
            alert.Show();
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.SaetzeAuswahlLayout);

            _autoCompleteSets = FindViewById<AutoCompleteTextView>(Resource.Id.autoCompleteTextViewSetsSelection);
            _autoCompleteSets.ItemClick += OnAutoCompleteSetsItemClick;
            this.ListView.ItemClick += OnListViewItemClick;
            // Multiple choice makes each tap toggle a row's tick, and SetSelected reports that tap
            // by position.
            ListView.ChoiceMode = ChoiceMode.Multiple;
            _textViewArea = FindViewById<TextView>(Resource.Id.textViewAreaSets);
            _buttonNext = FindViewById<Button>(Resource.Id.buttonNext);
            _buttonNext.Click += ButtonNextOnClick;
            _buttonCancel = FindViewById<Button>(Resource.Id.buttonCancel);
            _buttonCancel.Click += OnButtonCancelClick;

            int cultureId = this.Intent.GetIntExtra("cultureId", -1);

            // The presenter is created last, after every view it may update has been found and
            // wired.
            _setsSelectionPresenter = new SetsSelectionPresenter(this);
            _setsSelectionPresenter.Initialize(cultureId);
        }

        private void ButtonNextOnClick(object sender, System.EventArgs eventArgs)
        {
            NextRequested();
        }

        private void OnButtonCancelClick(object sender, System.EventArgs eventArgs)
        {
            CancelRequested();
        }

        private void OnListViewItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            SetSelected(e.Position);
        }

        private void OnAutoCompleteSetsItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position is the position in the filtered drop-down, not in the list. For example,
            // with names A1, B2 and A3 and only A3 left in the drop-down, e.Position is 0 and
            // IndexOf gives 2. For duplicate names IndexOf finds the first match, and if no name
            // is found the drop-down position is used.
            int position = e.Position;
            var name = _autoCompleteSets.Adapter?.GetItem(e.Position)?.ToString();
            int index = _setNames == null || name == null ? -1 : System.Array.IndexOf(_setNames, name);
            if (index >= 0)
                position = index;
            // A row already ticked stays chosen: raising SetSelected again would toggle it off in
            // the presenter while the row still shows ticked.
            if (ListView.IsItemChecked(position))
                return;
            ListView.SetItemChecked(position, true);
            SetSelected(position);
        }
    }
}
