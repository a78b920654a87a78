/*
 * Contract for the machine-selection screen, shaped like IEmployeesView: events for picking,
 * editing one or all, deleting, assigning hours, adding and next or cancel, and calls to add rows,
 * set one or all hours, delete by position, toggle the next button and finish with two string
 * lists. Hours travel as strings in both directions.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.MachinesModule
{
    public interface IMachinesView
    {
        event Action<Maschine> MachineSelected;

        event Action<int> EditClicked;

        event Action EditAllClicked;

        event Action<List<int>> MachinesDeleted;

        event Action<string> HoursAssigned;

        event Action<string> AllHoursAssigned;

        event Action ButtonAddClicked;

        event Action NextRequested;

        event Action CancelRequested;

        void AddMachine(string machineName, string hours);

        void ShowMachinesForSelection(List<Maschine> list);

        void SetHours(int position, string hours);

        void SetAllHours(string hours);

        void DeleteMachine(int position);

        void EnableNextButton();

        void DisableNextButton();

        void FinishMachinesActivity(List<string> selectedMachines, List<string> selectedPlantingMachines);

        void ShowAllMachinesSelectedMessage();

        void ShowEditMessage();

        void ShowEditAllMessage();

        void ShowCancelMessage();
    }
}
