/*
 * Handles picking machines and the hours each one ran. The chosen machines and their hours are
 * kept as two lists aligned by index. Presets arrive through the two properties before Initialize,
 * which fetches all machines, shows the presets, sets the Next button and wires up the view's
 * events. Handlers for adding, deleting and editing hours change both lists in step and update the
 * view to match. Next passes both lists on as strings in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.MachinesModule
{
    public class MachinesPresenter
    {
        public List<Maschine> SelectedMachines
        {
            get { return _selectedMachines; }
            set
            {
                // A null value leaves the current list untouched. Any list set here must line up
                // with SelectedMachinesHours, which Initialize reads at the same indices.
                if (value == null)
                {
                    return;
                }
                _selectedMachines = value;
            }
        }

        public List<string> SelectedMachinesHours
        {
            get { return _selectedMachinesHours; }
            set
            {
                if (value == null)
                {
                    return;
                }
                _selectedMachinesHours = value;
            }
        }

        private string _hours = "0";
        private List<Maschine> _machines = new List<Maschine>();
        private List<Maschine> _selectedMachines = new List<Maschine>();
        private List<string> _selectedMachinesHours = new List<string>();
        private IMachinesRepository _machinesRepository = new SQLitePCLMaschinenRepository();
        private int _currentMachinePosition;
        private IMachinesView _view;

        public MachinesPresenter(IMachinesView view)
        {
            View = view;
        }

        public IMachinesView View
        {
            get { return _view; }
            private set { _view = value; }
        }

        public void Initialize()
        {
            _machines = _machinesRepository.GetAll();

            // Throws if fewer hours than machines were preset.
            for (int i = 0; i < _selectedMachines.Count; i++)
            {
                View.AddMachine(_selectedMachines[i].Bezeichnung, _selectedMachinesHours[i]);
            }
            CheckMachines();

            View.MachineSelected += OnMachineSelected;
            View.ButtonAddClicked += OnButtonAddClicked;
            View.MachinesDeleted += OnMachinesDeleted;
            View.NextRequested += OnNextRequested;
            View.CancelRequested += OnCancelRequested;
            View.EditAllClicked += OnEditAllClicked;
            View.EditClicked += OnEditClicked;
            View.AllHoursAssigned += OnAllHoursAssigned;            
            View.HoursAssigned += OnHoursAssigned;      
        }

        private void OnAllHoursAssigned(string hours)
        {
            _hours = hours;

            View.SetAllHours(_hours);
            
            // The list is replaced rather than cleared, so a reference passed in earlier stops
            // tracking it. Each selected machine gets the same hours; for example, two machines
            // and "3" give ["3","3"].
            _selectedMachinesHours =new List<string>();
            _selectedMachines.ForEach(machine => _selectedMachinesHours.Add(_hours));
        }

        private void OnButtonAddClicked()
        {
            // Matching counts mean no machine is left to add, so the picker is not opened.
            if (_selectedMachines.Count == _machines.Count)
            {
                View.ShowAllMachinesSelectedMessage();
            }
            else
            {
                IEnumerable<int> ids = _selectedMachines.Select((m) => m.Id);

                // Machines are compared by Id, not by reference, so a preset machine obtained from
                // another query still counts as selected.
                List<Maschine> machinesNotSelected = _machines.Where((m) => !ids.Contains(m.Id)).ToList();

                View.ShowMachinesForSelection(machinesNotSelected);
            }           
        }
        
        private void OnCancelRequested()
        {
            View.ShowCancelMessage();
        }

        private void OnEditAllClicked()
        {
            View.ShowEditAllMessage();
        }

        private void OnEditClicked(int position)
        {
            // Held until OnHoursAssigned, which writes to this index; it is 0 before any edit
            // click.
            _currentMachinePosition = position;
            
            View.ShowEditMessage();
        }

        private void OnHoursAssigned(string hours)
        {
            View.SetHours(_currentMachinePosition, hours);

            _selectedMachinesHours[_currentMachinePosition] = hours;
        }

        private void OnMachinesDeleted(List<int> positions)
        {
            // Mutates the caller's list. For ascending positions, deleting from the highest index
            // down keeps the remaining positions valid; for example, [0, 2] removes 2 and then 0.
            positions.Reverse();
            foreach (int position in positions)
            {
                _selectedMachines.RemoveAt(position);
                _selectedMachinesHours.RemoveAt(position);

                View.DeleteMachine(position);
            }
            CheckMachines();
        }

        private void OnMachineSelected(Maschine selectedMachine)
        {
            _selectedMachines.Add(selectedMachine);
            // Keeps the hours list the same length as the machine list.
            _selectedMachinesHours.Add("0");

            View.AddMachine(selectedMachine.Bezeichnung, "0");
            CheckMachines();
        }

        private void OnNextRequested()
        {
            // Each Maschine's ToString decides the text handed on, and its position matches the
            // hours list.
            List<string> machinesString = _selectedMachines.Select(machine => machine.ToString()).ToList();

            List<string> machinesHoursString = _selectedMachinesHours.Select(hours => hours.ToString()).ToList();
            
            View.FinishMachinesActivity(machinesString, machinesHoursString);
        }

        private void CheckMachines()
        {
            // Next stays enabled exactly while the selection is non-empty; this is called after
            // every change to the selection.
            if (_selectedMachines.Any())
            {
                View.EnableNextButton();
            }
            else
            {
                View.DisableNextButton();
            }
        }
    }
}
