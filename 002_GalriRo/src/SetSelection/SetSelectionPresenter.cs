/*
 * Subclasses SetsSelectionPresenter only to supply its view: the constructor wraps the given
 * ISetSelectionView in a stateless adapter before the base constructor stores it. Initialize,
 * inherited unchanged, must still be called with a culture id; it subscribes the presenter's
 * handlers through the adapter and loads the sets.
 */
using System;
using System.Collections.Generic;
using GalriRo.SetsSelection;

namespace GalriRo.SetSelection
{
    /// <summary>
    /// Presenter of the older set picking screen (SetSelectionActivity, which nothing starts): the
    /// sets presenter's logic, through a view that hands every member on to this screen's view.
    /// </summary>
    public class SetSelectionPresenter : SetsSelectionPresenter
    {
        public SetSelectionPresenter(ISetSelectionView view) : base(new SetsSelectionView(view))
        {
        }

        private class SetsSelectionView : ISetsSelectionView
        {
            private readonly ISetSelectionView _view;

            public SetsSelectionView(ISetSelectionView view)
            {
                _view = view;
            }

            /// <summary>
            /// The accessors add and remove handlers on the wrapped view itself, so the presenter's
            /// handlers run when that view raises its own events; the adapter never raises them.
            /// </summary>
            public event Action<int> SetSelected { add { _view.SetSelected += value; } remove { _view.SetSelected -= value; } }

            public event Action NextRequested { add { _view.NextRequested += value; } remove { _view.NextRequested -= value; } }

            public event Action CancelRequested { add { _view.CancelRequested += value; } remove { _view.CancelRequested -= value; } }

            public event Action SortRulesRequested { add { _view.SortRulesRequested += value; } remove { _view.SortRulesRequested -= value; } }

            public event Action<int> SortRequested { add { _view.SortRequested += value; } remove { _view.SortRequested -= value; } }

            /// <summary>
            /// Each call is passed on with its arguments unchanged; the area string arrives already
            /// formatted by the base presenter with GlobalSettings.Instance.NumberFormat.
            /// </summary>
            public void SetArea(string area) { _view.SetArea(area); }

            public void ShowThereAreNoSetForSelectedCultureMessage() { _view.ShowThereAreNoSetForSelectedCultureMessage(); }

            public void CancelSetSelectionActivity() { _view.CancelSetSelectionActivity(); }

            public void InitializeSets(string[] setNames) { _view.InitializeSets(setNames); }

            public void FinishSetSelectionActivity(List<string> selectedSets, List<int> selectedSetsIds, float area) { _view.FinishSetSelectionActivity(selectedSets, selectedSetsIds, area); }

            public void InitializeSortRules(string[] sortRules) { _view.InitializeSortRules(sortRules); }
        }
    }
}
