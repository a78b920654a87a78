/*
 * Contract for the planting screen. The screen raises events for choosing a culture, ilk, plot,
 * set number and valid-since date, for switching the planting calculator between area, amount per
 * ha and amount, for editing those three values as text, for requesting a calculation, and for
 * returning employee and machine picks. The driving code fills cultures, ilks and work processes,
 * enables or disables each field and button, writes values back as strings, moves focus, shows
 * messages, and starts the employees or machines screens with the current selections.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo
{
    public interface IMibelioIsPlantingView
    {
        event Action<int> CultureSelected;

        event Action<int> IlkSelected;

        /// <summary>
        /// There is one activation event for each value of PlantingCalculationState: area, amount
        /// per ha and amount.
        /// </summary>
        event Action PlantingCalculatorStateAreaActivated;

        event Action PlantingCalculatorStateAmountPerHaActivated;

        event Action PlantingCalculatorStateAmountActivated;

        event Action<Parzelle> PlotSelected;

        event Action<string> SetNumberSelected;

        event Action<DateTime> ValidSinceSelected;

        event Action CalculationRequested;

        event Action<string> AreaChanged;

        event Action<string> AmountPerHaChanged;

        event Action<string> AmountChanged;

        /// <summary>
        /// Two string lists, the same shape that IEmployeesView.FinishEmployeesActivity takes;
        /// MachinesSelected mirrors this for machines.
        /// </summary>
        event Action<List<string>, List<string>> EmployeesSelected;

        event Action<List<string>, List<string>> MachinesSelected;

        event Action NextRequested;

        event Action CancelRequested;

        void SetCulture(int position);

        void InitializeCultures(List<Kulturart> cultures);

        void EnableCulturesSelection();

        void DisableCulturesSelection();

        void SetIlk(int position);

        void InitializeIlks(List<Sorte> ilks);

        void EnableIlksSelection();

        void DisableIlksSelection();

        void FinishMibelioIsPlantingActivity();

        void ShowCancelMessage();

        void StartEmployeesActivity(int workProcessId, List<Mitarbeiter> selectedEmployees, List<string> selectedEmployeesHours);

        void StartMachinesActivity(int workProcessId, List<Maschine> selectedMachines, List<string> selectedMachinesHours);

        void SetSetNumber(string setNumber);

        void SetValidSince(string validSince);

        void InitializeWorkProcesses(List<WorkProcess> workProcess);

        void SetArea(string area);

        void EnableArea();

        void DisableArea();

        void EnableCalculateButton();

        void DisableCalculateButton();

        /// <summary>
        /// Sets the amount per ha value.
        /// </summary>
        void SetAmountPerHa(string amountPerHa);

        void EnableAmountPerHa();

        void DisableAmountPerHa();

        void SetAmount(string amount);

        void EnableAmount();

        void DisableAmount();

        void EnableAreaSelection();

        void DisableAreaSelection();

        void EnableAmountPerHaSelection();

        void DisableAmountPerHaSelection();

        void EnableAmountSelection();

        void DisableAmountSelection();

        void ShowTooBigAreaMessage();

        void ShowDivideByZeroMessage();

        void SetPlotTitle(string plotTitle);

        void SetPlotArea(string plotArea);

        void EnableNextButton();

        void DisableNextButton();

        void RequestFocusEditTextAmountPerHa();

        void RequestFocusEditTextAmount();

        void RequestFocusEditTextArea();
    }
}
