using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.SetsSelection
{
    /// <summary>
    /// Presenter of the set picking screen: the sets of one culture, where each tapped row toggles
    /// its choice and the chosen area is summed. Next hands back the chosen sets as their
    /// Satz.ToString() texts, which MibelioIsWorkingPresenter parses back with Satz.FromString.
    /// </summary>
    public class SetsSelectionPresenter
    {
        /// <summary>
        /// The rules the sets can be sorted by. Satz holds no QS number, so QsNumberFirst has
        /// nothing to sort by and is not offered.
        /// </summary>
        private static readonly FormatSetRule[] SortRules = { FormatSetRule.TitleFirst, FormatSetRule.SetNumberFirst };

        private readonly ISetsRepository _setsRepository = new SQLiteSetsRepository();
        private readonly ISetsSelectionView _view;
        private readonly HashSet<int> _selectedSetIds = new HashSet<int>();
        private List<Satz> _sets = new List<Satz>();
        private FormatSetRule _formatSetRule = FormatSetRule.TitleFirst;

        public SetsSelectionPresenter(ISetsSelectionView view)
        {
            _view = view;
        }

        public void Initialize(int cultureId)
        {
            _view.SetSelected += OnSetSelected;
            _view.NextRequested += OnNextRequested;
            _view.CancelRequested += OnCancelRequested;
            _view.SortRulesRequested += OnSortRulesRequested;
            _view.SortRequested += OnSortRequested;

            _sets = _setsRepository.GetAllByCultureId(cultureId);
            if (!_sets.Any())
            {
                _view.ShowThereAreNoSetForSelectedCultureMessage();
                return;
            }
            ShowSets();
        }

        /// <summary>
        /// Sorts and shows the sets by the current rule, e.g. "Am Bach - Belana - Kartoffeln | S1001"
        /// with the title first. The view's list starts with no row ticked, so the choice starts
        /// empty too.
        /// </summary>
        private void ShowSets()
        {
            Func<Satz, string> format = _formatSetRule == FormatSetRule.SetNumberFirst
                ? (Func<Satz, string>)(set => set.Nummer + " | " + set.Bezeichnung)
                : set => set.Bezeichnung + " | " + set.Nummer;
            _sets = _sets.OrderBy(format).ToList();
            _selectedSetIds.Clear();
            _view.InitializeSets(_sets.Select(format).ToArray());
            _view.SetArea(SelectedArea().ToString(GlobalSettings.Instance.NumberFormat));
        }

        private float SelectedArea()
        {
            return SelectedSets().Sum(set => set.Flaeche);
        }

        private List<Satz> SelectedSets()
        {
            return _sets.Where(set => _selectedSetIds.Contains(set.Id)).ToList();
        }

        private void OnSetSelected(int position)
        {
            var id = _sets[position].Id;
            if (!_selectedSetIds.Remove(id))
            {
                _selectedSetIds.Add(id);
            }
            _view.SetArea(SelectedArea().ToString(GlobalSettings.Instance.NumberFormat));
        }

        private void OnSortRulesRequested()
        {
            _view.InitializeSortRules(SortRules.Select(Description).ToArray());
        }

        private static string Description(FormatSetRule rule)
        {
            var field = typeof(FormatSetRule).GetField(rule.ToString());
            return ((DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))).Description;
        }

        private void OnSortRequested(int position)
        {
            _formatSetRule = SortRules[position];
            ShowSets();
        }

        private void OnNextRequested()
        {
            var selectedSets = SelectedSets();
            _view.FinishSetSelectionActivity(selectedSets.Select(set => set.ToString()).ToList(),
                selectedSets.Select(set => set.Id).ToList(), SelectedArea());
        }

        private void OnCancelRequested()
        {
            _view.CancelSetSelectionActivity();
        }
    }
}
