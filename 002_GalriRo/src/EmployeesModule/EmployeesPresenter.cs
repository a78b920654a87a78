/*
 * Manages the employee picking step. Two parallel lists hold the chosen employees and, at the same
 * index, each one's hours as text. Callers may preset both lists through the properties and then
 * call Initialize. Initialize loads every employee from the repository, replays the preset entries
 * into the view, sets the Next button and subscribes to the view's events. After that each handler
 * edits both lists together and mirrors the change in the view, and Next hands both lists on as
 * strings in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo.EmployeesModule
{
    public class EmployeesPresenter
    {
        public List<Mitarbeiter> SelectedEmployees
        {
            get { return _selectedEmployees; }
            // Null is ignored, so the presenter never holds a null list. The hours list needs an
            // entry for every selected employee, because Initialize reads it at the same
            // positions.
            set
            {
                if (value == null)
                {
                    return;
                }
                _selectedEmployees = value;
            }
        }

        public List<string> SelectedEmployeesHours
        {
            get { return _selectedEmployeesHours; }
            set
            {
                if (value == null)
                {
                    return;
                }
                _selectedEmployeesHours = value;
            }
        }

        private List<Mitarbeiter> _employees = new List<Mitarbeiter>();
        private string _hours = "0";
        private List<Mitarbeiter> _selectedEmployees = new List<Mitarbeiter>();
        private List<string> _selectedEmployeesHours = new List<string>();
        private IEmployeesRepository _repository = new SQLitePCLMitarbeiterRepository();
        private int _currentEmployeePosition;
        private IEmployeesView _view;

        public EmployeesPresenter(IEmployeesView view)
        {
            View = view;
        }

        public IEmployeesView View
        {
            get { return _view; }
            private set { _view = value; }
        }

        public void Initialize()
        {
            _employees = _repository.GetAll();

            // Replays preset selections; if the preset hours list is shorter than the employee
            // list, this indexing throws.
            for (int i = 0; i < _selectedEmployees.Count; i++)
            {
                View.AddEmployee(_selectedEmployees[i].Nachname + ", " + _selectedEmployees[i].Vorname, _selectedEmployeesHours[i]);
            }
            CheckEmployees();

            View.EmployeeSelected += OnEmployeeSelected;
            View.ButtonAddClicked += OnButtonAddClicked;
            View.EmployeesDeleted += OnEmployeesDeleted;
            View.CancelRequested += OnCancelRequested;
            View.NextRequested += OnNextRequested;
            View.EditAllClicked += OnEditAllClicked;
            View.EditClicked += OnEditClicked;
            View.AllHoursAssigned += OnAllHoursAssigned;
            View.HoursAssigned += OnHoursAssigned;
        }

        private void OnAllHoursAssigned(string hours)
        {
            _hours = hours;

            View.SetAllHours(_hours);
            
            // A new list is built with one copy of the hours per selected employee, so a list
            // handed in through SelectedEmployeesHours no longer receives changes. Example: three
            // selected employees and "4" give ["4","4","4"].
            _selectedEmployeesHours = new List<string>();
            _selectedEmployees.ForEach(employee => _selectedEmployeesHours.Add(_hours));
        }

        private void OnButtonAddClicked()
        {
            // Equal counts are taken to mean every employee is already chosen, so the picker is
            // not opened.
            if (_selectedEmployees.Count == _employees.Count)
            {
                View.ShowAllEmployeeSelectedMessage();
            }
            else
            {
                // The id query is deferred, so it walks the selected list again for each employee
                // tested. With five employees and ids 2 and 4 selected, the other three are
                // offered.
                IEnumerable<int> ids = _selectedEmployees.Select((e) => e.Id);

                List<Mitarbeiter> employeesNotSelected = _employees.Where((e) => !ids.Contains(e.Id)).ToList();

                View.ShowEmployees(employeesNotSelected);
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
            // Remembered for OnHoursAssigned, which writes to this position in both the view and
            // the list; until an edit is clicked it stays 0.
            _currentEmployeePosition = position;
            
            View.ShowEditMessage();
        }

        private void OnEmployeesDeleted(List<int> positions)
        {
            // Reverse flips the caller's list in place. For ascending positions such as [1, 3],
            // this removes 3 before 1, whereas removing 1 first would shift the old entry 3 to
            // index 2.
            positions.Reverse();
            foreach (int position in positions)
            {
                _selectedEmployees.RemoveAt(position);
                _selectedEmployeesHours.RemoveAt(position);

                View.DeleteEmployee(position);
            }
            CheckEmployees();
        }

        private void CheckEmployees()
        {
            // Next is enabled only while at least one employee is selected; this runs after every
            // change to the selection.
            if (_selectedEmployees.Any())
            {
                View.EnableNextButton();
            }
            else
            {
                View.DisableNextButton();
            }
        }

        private void OnEmployeeSelected(Mitarbeiter selectedEmployee)
        {
            _selectedEmployees.Add(selectedEmployee);
            // New entries start at "0" hours so both lists stay the same length.
            _selectedEmployeesHours.Add("0");

            View.AddEmployee(selectedEmployee.Nachname + ", " + selectedEmployee.Vorname, "0");
            CheckEmployees();
        }

        private void OnHoursAssigned(string hours)
        {
            View.SetHours(_currentEmployeePosition, hours);

            _selectedEmployeesHours[_currentEmployeePosition] = hours;
        }

        private void OnNextRequested()
        {
            // ToString on each hours string returns the same text, and both lists keep matching
            // positions for the receiver.
            List<string> employeesString = _selectedEmployees.Select(employee => employee.ToString()).ToList();

            List<string> employeesHoursString = _selectedEmployeesHours.Select(hours => hours.ToString()).ToList();
            
            View.FinishEmployeesActivity(employeesString, employeesHoursString);
        }
    }
}
