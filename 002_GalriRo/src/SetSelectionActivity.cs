/*
 * Android list screen where the user ticks several sets and returns them to the calling activity.
 * It forwards row clicks, the Next and Cancel buttons and the sort menu to SetSelectionPresenter
 * as events. The presenter drives the screen back through methods such as InitializeSets, SetArea
 * and FinishSetSelectionActivity. The culture id arrives as the intent extra cultureId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace GalriRo
{
	[Activity(Label = "Satz-Auswahl", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
	public class SetSelectionActivity : ListActivity
		, SetSelection.ISetSelectionView
	{
		private Button _buttonCancel;
		private Button _buttonNext;
		private SetSelection.SetSelectionPresenter _setSelectionPresenter;
		private TextView _textViewArea;

		public event Action CancelRequested;

		public event Action NextRequested;

		public event Action<int> SetSelected;

		public event Action SortRulesRequested;

		public event Action<int> SortRequested;

		/// <summary>
		/// Returns Canceled with an empty intent, so the caller receives no extras.
		/// </summary>
		public void CancelSetSelectionActivity()
		{
			Intent resultIntent = new Intent();
			SetResult(Result.Canceled, resultIntent);
			Finish();
		}

		/// <summary>
		/// Returns Ok with names and ids as parallel arrays under selectedSets and selectedSetsIds,
		/// and the area as a float under area.
		/// </summary>
		public void FinishSetSelectionActivity(List<string> selectedSets, List<int> selectedSetsIds, float area)
		{
			Intent resultIntent = new Intent();
			resultIntent.PutExtra("selectedSets", selectedSets.ToArray());
			resultIntent.PutExtra("selectedSetsIds", selectedSetsIds.ToArray());
			resultIntent.PutExtra("area", area);
			SetResult(Result.Ok, resultIntent);
			Finish();
		}

		public void InitializeSets(string[] setNames)
		{
			// With the checked item layout and ChoiceMode.Multiple from OnCreate, each row shows
			// its own check mark.
			ListAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItemChecked, setNames);
		}

		/// <summary>
		/// Shows the rules in a dialog; tapping one raises SortRequested with its position in
		/// sortRules.
		/// </summary>
		public void InitializeSortRules(string[] sortRules)
		{
			var itemsAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SelectDialogItem, sortRules);
			AlertDialog.Builder alert = new AlertDialog.Builder(this);
			alert.SetAdapter(itemsAdapter, 
				delegate(object s, DialogClickEventArgs e)
				{
					SortRequested(e.Which);
				});
			alert.SetTitle("Sortieren");
			alert.Show();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// Item id 0 is the id that OnOptionsItemSelected matches to request the sort rules.
			menu.Add(0, 0, 0, "Sortieren");
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			switch(item.ItemId)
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

		/// <summary>
		/// The dialog cannot be cancelled, so it closes only through OK, which raises
		/// CancelRequested just like the Cancel button.
		/// </summary>
		public void ShowThereAreNoSetForSelectedCultureMessage()
		{
			AlertDialog.Builder alert = new AlertDialog.Builder(this);
			alert.SetTitle("Für ausgewählte Kulturart sind keine Sätze vorhanden.");
			alert.SetPositiveButton(Resource.String.Ok,
				(s, args) =>
				{
					CancelRequested();
				});
			alert.SetCancelable(false);
			alert.Show();
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// The views and handlers are set up before the presenter is built, so any view call
			// the presenter makes during Initialize finds them in place.
			SetContentView(Resource.Layout.SetSelection);

			ListView.ItemClick += OnListViewItemClick;
			ListView.ChoiceMode = ChoiceMode.Multiple;

			_textViewArea = FindViewById<TextView>(Resource.Id.textViewActualArea);

			_buttonNext = FindViewById<Button>(Resource.Id.buttonNext);
			_buttonNext.Click += ButtonNextOnClick;

			_buttonCancel = FindViewById<Button>(Resource.Id.buttonCancel);
			_buttonCancel.Click += OnButtonCancelClick;

			// Falls back to -1 when the caller passed no culture id.
			var selectedCultureId = Intent.GetIntExtra("cultureId", -1);
			
			_setSelectionPresenter = new SetSelection.SetSelectionPresenter(this);
			_setSelectionPresenter.Initialize(selectedCultureId);
		}

		private void ButtonNextOnClick(object sender, EventArgs eventArgs)
		{
			NextRequested();
		}

		private void OnButtonCancelClick(object sender, EventArgs eventArgs)
		{
			CancelRequested();
		}

		private void OnListViewItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Only the row position is passed on; this screen keeps no selection of its own.
			SetSelected(e.Position);
		}
	}
}
