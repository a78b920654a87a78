/*
 * Contract for choosing sets of a culture: the screen reports a chosen index, sort requests and
 * next or cancel; the driving code lists set names and sort rules, shows the area or a no-sets
 * message, and finishes with names, ids and area.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.SetSelection
{
    public interface ISetSelectionView
    {
        event Action<int> SetSelected;

        event Action NextRequested;

        event Action CancelRequested;

        event Action SortRulesRequested;

        event Action<int> SortRequested;

        void SetArea(string area);

        void ShowThereAreNoSetForSelectedCultureMessage();

        void CancelSetSelectionActivity();

        void InitializeSets(string[] setNames);

        void FinishSetSelectionActivity(List<string> selectedSets, List<int> selectedSetsIds, float area);

        void InitializeSortRules(string[] sortRules);
    }

    /// <summary>
    /// Sets rules fuer format set.
    /// </summary>
    public enum FormatSetRule
    {
        TitleFirst,
        SetNumberFirst,
        QsNumberFirst
    }
}
