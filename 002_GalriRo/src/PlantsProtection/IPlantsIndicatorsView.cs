/*
 * Contract for the indicator table inside plant protection. The screen reports add and remove
 * clicks, deletion by positions, and edits of one row's amount or total as text; IndicatorSelected
 * has the same int, float, float shape as IIndicatorsView.FinishIndicatorsActivity. The driving
 * code adds and removes rows, sets a row's amount or total, and starts the indicators screen with
 * culture id and area.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.PlantsProtection
{
    public interface IPlantsIndicatorsView
    {
        event Action ButtonAddIndicatorClicked;

        event Action<int, float, float> IndicatorSelected;

        event Action<int> EditIndicatorAmountClicked;

        event Action<int> EditIndicatorTotalAmountClicked;

        event Action<List<int>> IndicatorsDeleted;

        event Action ButtonRemoveIndicatorClicked;

        event Action<string> IndicatorAmountChanged;

        event Action<string> IndicatorTotalAmountChanged;

        void AddIndicator(string indicatorTitle, string amount, string totalAmount);

        void ShowCancelMessage();

        void ShowIndicatorAmountDialog();

        void StartIndicatorsActivity(int cultureId, float area);

        void RemoveIndicator(int position);

        void ShowEditIndicatorAmountMessage();

        void ShowEditIndicatorTotalAmountMessage();

        void SetIndicatorAmount(int position, string amount);

        void SetIndicatorTotalAmount(int position, string totalAmount);
    }
}
