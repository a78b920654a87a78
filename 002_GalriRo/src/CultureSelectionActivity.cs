/*
 * Shows the culture titles the presenter supplies as a plain list and returns the chosen culture's
 * id to the calling activity. OnCreate attaches the row-click handler before creating and
 * initializing the presenter. The presenter fills the list through InitializeCultures. A tapped
 * row raises CultureSelected with its position. StartSetsSelectionActivity then ends the screen
 * with Result.Ok and a "cultureId" extra.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gestures;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using GalriRo.CultureSelection;

namespace GalriRo
{
    [Activity(Label = "Kulturart-Auswahl", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Landscape)]
	public class CultureSelectionActivity : ListActivity, ICultureSelectionView
	{

        #region Declares

		CultureSelectionPresenter _cultureSelectionPresenter;

        #endregion

		#region Overrides of Activity

		protected override void OnActivityResult (int requestCode, Result resultCode, Intent intent)
		{
			
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

            ListView.ItemClick += ListCulturesViewOnItemClick;

			_cultureSelectionPresenter = new CultureSelectionPresenter (this);
			_cultureSelectionPresenter.Initialize ();
		}

		#endregion

		#region Implementation of ICultureSelectionView

		public event Action CancelRequested;
		public event Action<int> CultureSelected;
		public event Action NextRequested;

		public void InitializeCultures(List<string> culturesTitles)
		{
            ListAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, culturesTitles);
		}

		public void StartSetsSelectionActivity(int cultureId)
		{
            var intent = new Intent();
            // The caller reads the id from the "cultureId" extra of the result intent.
            intent.PutExtra("cultureId", cultureId);
            SetResult (Result.Ok, intent);
            Finish();
		}

        public void CancelCulturesSelection()
        {
            
        }

        public void FinishCultureSelectionActivity( int cultureId)
        {
        }

		void ListCulturesViewOnItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
            // Raised without a null check, so a handler must be attached before the first tap; the
            // position is the row's index in culturesTitles.
            CultureSelected(e.Position);
		}

		#endregion
	}
}
