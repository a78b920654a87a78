using System;
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.CultureSelection
{
	public class CultureSelectionPresenter
	{
		private IKulturartenRepository _model = new SQLitePCLKulturartenRepository();
		private ICultureSelectionView _view;
		private Kulturart _selectedCulture;
		private IList<Kulturart> _cultures = new List<Kulturart>();

		public CultureSelectionPresenter(ICultureSelectionView view)
		{
			this._view = view;
		}

		/// <summary>
		/// Subscribes to the view before loading, so calling this twice would run the selection
		/// handler twice for a single tap.
		/// </summary>
		public void Initialize()
		{
			try
			{
				_view.CultureSelected += OnCultureSelected;

				// Get all existing Kulturarten from DB
				_cultures = _model.GetAllOnAtLeastOneSet();
				// The list is sorted by name so that a row position in the view is the same as the
				// index into _cultures.
				_cultures = _cultures.OrderBy(culture => culture.Bezeichnung).ToList();
				// Create a translated list only for the Listview
				List<string> translatedCultures =
						_cultures.Select(culture => culture.Bezeichnung).ToList();
				// And give it to the View
				_view.InitializeCultures(translatedCultures);
			}
			catch (Exception)
			{
			}
		}

		// Is being called when the user press a specific item in the list
		private void OnCultureSelected(int position)
		{
			// An index outside the list throws here, is swallowed, and no activity is started.
			try
			{
				_selectedCulture = _cultures[position];

				// Now open the next Activity
				_view.StartSetsSelectionActivity(_selectedCulture.Id);
			}
			catch (Exception)
			{
			}


		}
	} // End of class CultureSelectionPresenter
} // End of namespace GalriRo.CultureSelection
