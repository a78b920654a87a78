/*
 * Contract for a plot picker: it lists plot titles, reports the chosen index, and closes returning
 * the chosen plot as text.
 */
using System;
using System.Collections.Generic;
using Peltator.Android.Adapter.ExpandableList;

namespace GalriRo.MibelioIsPlantingPlots
{
    public interface IMibelioIsPlantingPlotsView
    {
        event Action<int> PlotSelected;

        void ShowPlotTitles(List<string> plotsTitles);

        void CloseMibelioIsPlantingPlotsView(string selectedPlot);
    }
}
