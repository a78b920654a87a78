/*
 * Contract between an employee-selection screen and the code driving it. The screen raises events
 * for picking, editing one or all entries, deleting, assigning hours to one or all employees,
 * adding, and for next or cancel. The driving code answers by adding rows, setting one or all
 * hours, deleting by position, showing employees, toggling the next button and showing messages,
 * and ends with two string lists through FinishEmployeesActivity. Hours travel as strings in both
 * directions.
 */
using System;
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.EmployeesModule
{
    public interface IEmployeesView
    {
        event Action<Mitarbeiter> EmployeeSelected;

        event Action<int> EditClicked;

        event Action EditAllClicked;

        event Action<List<int>> EmployeesDeleted;

        event Action<string> HoursAssigned;

        event Action<string> AllHoursAssigned;

        event Action ButtonAddClicked;

        event Action NextRequested;

        event Action CancelRequested;

        /// <summary>
        /// Adds the employee to the list of employees.
        /// </summary>
        /// <param name="employeeFullName">Mitarbeiter.</param>
        /// <param name="hours">Stunden, die der Mitarbeiter gearbeitet hat.</param>
        void AddEmployee(string employeeFullName, string hours);

        void ShowEmployees(List<Mitarbeiter> list);

        void SetHours(int position, string hours);

        void SetAllHours(string hours);

        void DeleteEmployee(int position);

        void EnableNextButton();

        void DisableNextButton();

        void FinishEmployeesActivity(List<string> selectedEmployees, List<string> selectedPlantingEmployees);

        void ShowAllEmployeeSelectedMessage();

        void ShowEditMessage();

        void ShowEditAllMessage();

        void ShowCancelMessage();
    }
}
