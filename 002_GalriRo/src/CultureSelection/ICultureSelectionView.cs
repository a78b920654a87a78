/*
 * Contract for picking a culture: the screen reports the chosen int, next or cancel, and is told
 * which titles to list and how to leave, either finishing with a culture id or starting set
 * selection.
 */
using System;
using System.Collections.Generic;

namespace GalriRo.CultureSelection
{
    public interface ICultureSelectionView
    {
        event Action<int> CultureSelected;

        event Action CancelRequested;

        event Action NextRequested;

        void InitializeCultures(List<string> culturesTitles);

        void FinishCultureSelectionActivity(int cultureId);

        void CancelCulturesSelection();

        void StartSetsSelectionActivity(int cultureId);
    }
}
