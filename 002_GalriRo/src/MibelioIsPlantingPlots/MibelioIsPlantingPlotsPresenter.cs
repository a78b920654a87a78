using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.MibelioIsPlantingPlots
{
	/// <summary>
	/// Presenter of the plot picker: lists the plots by title and hands the chosen one back as the
	/// Parzelle.ToString() text that the planting screen rebuilds with Parzelle.FromString.
	/// </summary>
	public class MibelioIsPlantingPlotsPresenter
	{
		private readonly IPlotsRepository _plotsRepository = new SQLitePCLParzellenRepository();
		private readonly IMibelioIsPlantingPlotsView _view;
		private List<Parzelle> _plots = new List<Parzelle>();

		public MibelioIsPlantingPlotsPresenter(IMibelioIsPlantingPlotsView view)
		{
			_view = view;
		}

		/// <summary>
		/// The titles are shown in the order of _plots, so a list position is an index into it.
		/// </summary>
		public void Initialize()
		{
			_view.PlotSelected += OnPlotSelected;

			_plots = _plotsRepository.GetAll();
			_view.ShowPlotTitles(_plots.Select(plot => plot.Bezeichnung).ToList());
		}

		private void OnPlotSelected(int position)
		{
			_view.CloseMibelioIsPlantingPlotsView(_plots[position].ToString());
		}
	}
}
