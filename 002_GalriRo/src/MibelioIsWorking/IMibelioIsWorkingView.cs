/*
 * Contract for the booking screen that records work done on sets. The screen raises events for
 * date, year, culture and set choice, for switching each measure (fertilization, plant protection,
 * ground action, harvest) on or off, for the data each measure's screen returns, for requests to
 * delete that data, and for employee and machine picks, work process, next, back and cancel. The
 * driving code activates or deactivates measures, toggles the next button, fills the set table,
 * shows confirmation and save-error messages, and starts each sub-screen with the values already
 * chosen.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;
using GalriRo.MibelioIsWorking;

namespace GalriRo.MibelioIsWorking
{
    public interface IMibelioIsWorkingView
    {
        event Action<DateTime> BookingDateSelected;

        event Action<int> YearChanged;

        event Action<int> CultureSelected;

        event Action SetSelectionRequested;

        event Action<List<string>> SetsSelected;

        event Action FertilizationSelected;

        event Action FertilizationUnselected;

        event Action<List<string>, List<string>> FertilizationDataGathered;

        event Action DeleteFertilizationDataRequested;

        event Action PlantsProtectionSelected;

        event Action PlantsProtectionUnselected;

        /// <summary>
        /// Four string lists, the same shape as the second
        /// IPlantsProtectionView.FinishPlantsProtectionActivity overload.
        /// </summary>
        event Action<List<string>, List<string>, List<string>, List<string>> PlantsProtectionDataGathered;

        event Action DeletePlantsProtectionDataRequested;

        event Action<float> AreaSelected;

        event Action GroundActionSelected;

        event Action GroundActionUnselected;

        /// <summary>
        /// Width and depth as floats, matching IGroundActionView.FinishGroundActionActivity.
        /// </summary>
        event Action<float, float> GroundActionDataGathered;

        event Action DeleteGroundActionDataRequested;

        event Action HarvestSelected;

        event Action HarvestUnselected;

        /// <summary>
        /// One float, matching IHarvestView.FinishHarvestActivity.
        /// </summary>
        event Action<float> HarvestDataGathered;

        event Action DeleteHarvestDataRequested;

        event Action<List<string>, List<string>> EmployeesSelected;

        event Action<List<string>, List<string>> MachinesSelected;

        event Action BackRequested;

        event Action WorkflowCanceled;

        event Action<int> WorkProcessSelected;

        event Action NextRequested;

        void ActivateFertilization();

        void ActivateGroundAction();

        void ActivateHarvest();

        void ActivatePlantsProtection();

        void EnableNextButton();

        void DeactivateFertilization();

        void DeactivateGroundAction();

        void DeactivateHarvest();

        void DeactivatePlantsProtection();

        void DisableNextButton();

        void FillSetsTableFrom(List<string> selectedSetsNames);

        void FinishMibelioIsPlantingActivity();

        void SetArea(string area);

        void SetBookingDate(DateTime bookingDate);

        void ShowCancelBookingMessage();

        void ShowDeleteFertilizationData();

        void ShowDeleteGroundActionData();

        void ShowDeleteHarvestData();

        void ShowDeletePlantsProtectionData();

        void ShowSaveError(string message);

        void StartCultureSelectionActivity();

        void StartEmployeesActivity(int workProcessId, List<Mitarbeiter> selectedEmployees, List<string> selectedEmployeesHours);

        void StartFertilizationActivity(float area, List<Duengemittel> selectedFertilizers, List<BuchungDuengemittel> selectedBookingFertilizers);

        void StartGroundActionActivity(float area, float groundActionWorkWidth, float groundActionWorkDepth);

        void StartHarvestActivity(float profitPerHa);

        void StartMachinesActivity(int workProcessId, List<Maschine> selectedMachines, List<string> selectedMachinesHours);

        /// <summary>
        /// Passes culture id and area plus the current indicators and protectors, each together
        /// with its booking rows, as four lists.
        /// </summary>
        void StartPlantsProtectionActivity(int cultureId, float area, List<Benutzerindikation> selectedIndicators, List<BuchungBenutzerindikation> selectedBookingIndicators, List<Pflanzenschutzmittel> selectedProtectors, List<BuchungPflanzenschutzmittel> selectedBookingProtectors);

        void StartSetSelectionActivity(int cultureId);

        void FinishMibelioIsWorkingActivity();

        /// <summary>
        /// These four queries report whether each measure button is currently switched on.
        /// </summary>
        bool IstButtonBodenmassnahmeAktiviert();
        
        bool IstButtonDuengungAktiviert();
        
        bool IstButtonPflanzenschutzAktiviert();
        
        bool IstButtonErnteAktiviert();
    }

    /// <summary>
    /// Steps of the working workflow; each value has a matching Start method on the view above.
    /// </summary>
    public enum MibelioIsWorkingWorkflow
    {
        CulturesSelection,
        SetsSelection,
        FertilizationSelection,
        PlantsProtectionSelection,
        GroundActionSelection,
        HarvestSelection,
        EmployeesSelection,
        MachinesSelection
    }
}
