/*
 * Contract for picking one indicator. The screen reports the chosen indicator as an int, amount
 * and total amount text, and next or cancel; the driving code lists indicator titles, shows
 * parasite, unit, pause and area, and writes amounts back. One FinishIndicatorsActivity overload
 * returns the id with amount and total as floats, the other takes no arguments.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.IndicatorsModule
{
    public interface IIndicatorsView
    {
        event Action<string> AmountSelected;

        event Action<string> TotalAmountSelected;

        event Action CancelRequested;

        event Action NextRequested;

        event Action<int> IndicatorSelected;

        event Action AmountChanged;

        event Action TotalAmountChanged;

        void InitializeIndicators(List<string> indicators);

        void SetParasite(string parasite);

        void SetUnit(string unit);

        void SetPause(string pause);

        void HideSoftInputFromWindow();

        void SetAmount(string amount);

        void SetTotalAmount(string totalAmount);

        void FinishIndicatorsActivity(int selectedIndicatorId, float selectedIndicatorAmount, float selectedIndicatorTotalAmount);

        void ShowThereAreNoIndicatorsMessage();

        void EnableNextButton();

        void DisableNextButton();

        void FinishIndicatorsActivity();

        void SetArea(string area);
    }
}
