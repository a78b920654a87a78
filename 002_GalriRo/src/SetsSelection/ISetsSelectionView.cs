/*
 * Has the same members as ISetSelectionView but lives in its own namespace with its own
 * FormatSetRule. The screen reports a chosen set index, sort requests and next or cancel, and
 * finishes with set names, ids and area.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.SetsSelection
{
    public interface ISetsSelectionView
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
		/// <summary>
		/// Each Description attribute attaches a display label to its rule, which can be read back
		/// through reflection.
		/// </summary>
		[System.ComponentModel.Description ("Bezeichnung")]
		TitleFirst,
		[System.ComponentModel.Description ("Satznummer")]
        SetNumberFirst,
		[System.ComponentModel.Description ("QS-Nummer")]
		QsNumberFirst
    }
}
