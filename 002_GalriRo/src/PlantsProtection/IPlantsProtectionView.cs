/*
 * Contract for the plant-protection screen: it shows the area, starts the indicators screen, asks
 * before cancel, and finishes either empty or with four string lists.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.PlantsProtection
{
    public interface IPlantsProtectionView
    {
        event Action NextRequested;

        event Action CancelRequested;

        void FinishPlantsProtectionActivity();

        void FinishPlantsProtectionActivity(List<string> selectedIndicators, List<string> selectedBookingIndicators, List<string> selectedProtectors, List<string> selectedBookingProtectors);

        void SetArea(string area);

        void ShowCancelMessage();

        void StartIndicatorsActivity(int cultureId, float area);
    }
}
