/*
 * Shows a list of reports with clickable column headers and opens a chosen report as a PDF.
 * OnCreate inflates the layout, injects views and click handlers through Cheeseknife, then creates
 * and initializes the presenter. User actions become events: header taps request a sort, a row tap
 * passes the row's id, and the menu item requests a download. The presenter pushes data back
 * through InitializeReports, MeldungAnzeigen and ShowReport. Every event is raised with ?.Invoke,
 * so an unhandled one is simply dropped.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Webkit;
using GalriRo.MibelioIsReporting;
using Com.Lilarcor.Cheeseknife;
using Android;
using Android.Net;

namespace GalriRo
{
	/// <summary>
	/// SingleTop: an intent for this activity while it is already on top reuses it instead of
	/// stacking a new one.
	/// </summary>
	[Activity (Label = "@string/MibelioBerichtetKulturAuswahl", LaunchMode=Android.Content.PM.LaunchMode.SingleTop, Theme="@android:style/Theme.Holo.Light", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Landscape)]
	public class MibelioIsReportingReportListView : Activity, IMibelioIsReportingReportListView
	{
		#region Declares

		MibelioIsReportingReportListPresenter _mibelioIsReportingReportListPresenter;

		#endregion
		#region Declares of injected views

		/// <summary>
		/// Filled by Cheeseknife.Inject in OnCreate; it is null before that call.
		/// </summary>
		[InjectView (Resource.Id.berichteListView)] ListView berichteListView;

		#endregion
		#region Implementation of IMibelioIsReportingReportListView

		public event Action BerichtKonnteNichtAngezeigtWerden;
		public event Action<long> BerichtGewaehlt;
		public event Action BerichteHerunterladenAngefordert;
		public event Action BerichteNachKulturartSortierenAngefordert;
		public event Action BerichteNachQSGroesseSortierenAngefordert;
		public event Action BerichteNachParzellennameSortierenAngefordert;
		public event Action BerichteNachQSNummerSortierenAngefordert;
		public event Action BerichteNachSatzbezeichnungSortierenAngefordert;
		public event Action BerichteNachSorteSortierenAngefordert;
		public event Action BerichteNachGueltigVonSortierenAngefordert;
		public event Action BerichteNachGueltigBisSortierenAngefordert;



		public void InitializeReports (List<Bericht> berichte)
		{
			// Rows come from BerichteAdapter, whose item ids are what BerichtGewaehlt later
			// receives.
			berichteListView.Adapter = new BerichteAdapter (this, berichte);
		}

		public void MeldungAnzeigen (string meldung)
		{
			var dialog = new AlertDialog.Builder (this);
			dialog.SetMessage (meldung);
			dialog.SetPositiveButton (Android.Resource.String.Ok, (s, args) => { });
			// Shown through RunOnUiThread, so the presenter may call this from any thread.
			RunOnUiThread (() => dialog.Show ());
		}

		public void ShowReport(string filename)
		{
            try
            {
                var intent = new Intent (Intent.ActionView);
                var uri = Android.Net.Uri.Parse ("file://" + filename);
                intent.SetDataAndType(uri, "application/pdf"); 
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
            } 
            catch(Exception e)
            {
                // Any failure while starting the viewer, such as no app accepting application/pdf,
                // only raises this event.
                BerichtKonnteNichtAngezeigtWerden?.Invoke();
            }
		}

		#endregion

		#region Overrides of Activity

	

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.MibelioBerichtetKulturAuswahl);

			// Must follow SetContentView, because the views are looked up in the inflated layout.
			// It must precede Initialize, so berichteListView is set if the presenter fills it.
			Cheeseknife.Inject (this);

			_mibelioIsReportingReportListPresenter = new MibelioIsReportingReportListPresenter (this);
			_mibelioIsReportingReportListPresenter.Initialize ();
		}

		#endregion
        #region Menu

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.EinstellungenWithHelpMenuLayout, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch(item.ItemId)
            {
                // The item with id EinstellungenWithHelpMenu_MenuItemHilfe raises
                // BerichteHerunterladenAngefordert; every item still goes to the base handler.
                case Resource.Id.EinstellungenWithHelpMenu_MenuItemHilfe:
                    BerichteHerunterladenAngefordert?.Invoke();
                    break;
                default:
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        #endregion
        #region InjectOnClick

        /// <summary>
        /// Each header view has its own handler, and each raises its own sort event.
        /// </summary>
        [InjectOnClick (Resource.Id.berichtHeaderKulturart)]
		void OnBerichtHeaderKulturartClicked (object sender, EventArgs e)
		{
			BerichteNachKulturartSortierenAngefordert?.Invoke();
		}

		[InjectOnClick (Resource.Id.berichtHeaderQSGroesse)]
		void OnBerichtHeaderQSGroesseClicked(object sender, EventArgs e)
		{
			BerichteNachQSGroesseSortierenAngefordert?.Invoke();
		}

		[InjectOnClick (Resource.Id.berichtHeaderParzellenname)]
		void OnBerichtHeaderParzellennameClicked (object sender, EventArgs e)
		{
			BerichteNachParzellennameSortierenAngefordert?.Invoke ();
		}

		[InjectOnClick (Resource.Id.berichtHeaderQSNummer)]
		void OnBerichtHeaderQSNummerClicked (object sender, EventArgs e)
		{
			BerichteNachQSNummerSortierenAngefordert?.Invoke ();
		}

		[InjectOnClick (Resource.Id.berichtHeaderSatzbezeichnung)]
		void OnBerichtHeaderSatzbezeichnungClicked (object sender, EventArgs e)
		{
			BerichteNachSatzbezeichnungSortierenAngefordert?.Invoke ();
		}

		[InjectOnClick (Resource.Id.berichtHeaderSorte)]
		void OnBerichtHeaderSorteClicked (object sender, EventArgs e)
		{
			BerichteNachSorteSortierenAngefordert?.Invoke ();
		}

		[InjectOnClick (Resource.Id.berichtHeaderGueltigVon)]
		void OnBerichtHeaderGueltigVonClicked (object sender, EventArgs e)
		{
			BerichteNachGueltigVonSortierenAngefordert?.Invoke ();
		}

		[InjectOnClick (Resource.Id.berichtHeaderGueltigBis)]
		void OnBerichtHeaderGueltigBisClicked (object sender, EventArgs e)
		{
			BerichteNachGueltigBisSortierenAngefordert?.Invoke ();
		}


		#endregion


		#region InjectOnItemClick

		[InjectOnItemClick (Resource.Id.berichteListView)]
		void OnBerichteItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// e.Id is the adapter's item id for the tapped row, not its position.
			BerichtGewaehlt?.Invoke (e.Id);
		}

		#endregion
	}
}
