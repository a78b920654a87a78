/*
 * Lists plot titles supplied by MibelioIsPlantingPlotsPresenter and reports taps as PlotSelected
 * with the row position. The presenter answers with CloseMibelioIsPlantingPlotsView, which returns
 * the chosen plot string as the "selectedPlot" extra with Result.Ok. No layout is set, so
 * ListActivity's built-in ListView is used.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Util;
using Android.Widget;
using GalriRo.MibelioIsPlantingPlots;

namespace GalriRo
{
    [Activity(Label = "@string/AuswahlParzelle_Titel", LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Landscape, Theme = "@android:style/Theme.Holo.Light")]
    public class MibelioIsPlantingPlotsActivity : ListActivity, IMibelioIsPlantingPlotsView
    {
        private MibelioIsPlantingPlotsPresenter _mibelioIsPlantingPlotsPresenter;
        public event Action<int> PlotSelected;

        public void ShowPlotTitles(List<string> plotsTitles)
        {
            Log.Info("PM", "Plot titles will shown...");
            // Row n shows plotsTitles[n], so OnItemClick positions map back to this list.
            ListAdapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleListItem1, plotsTitles.ToArray());
        }

        public void CloseMibelioIsPlantingPlotsView(string selectedPlot)
        {
            // The reply carries only the plot string. The caller parses it with
            // Parzelle.FromString.
            var intent = new Android.Content.Intent();
            intent.PutExtra("selectedPlot", selectedPlot);

            SetResult(Result.Ok, intent);
            Finish();
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // The click handler is attached before the presenter is initialized and fills the
            // list.
            ListView.ItemClick += OnItemClick;
            _mibelioIsPlantingPlotsPresenter = new MibelioIsPlantingPlotsPresenter(this);
            _mibelioIsPlantingPlotsPresenter.Initialize();
        }

        private void OnItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Log.Info("PM", string.Format("Plot with index {0} is selected...", e.Position));
            PlotSelected(e.Position);
        }
    }
}
