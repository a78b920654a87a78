/*
 * Adapts the shared hours screen to employees: the presenter uses only the employee-named events
 * and methods, and each of them passes straight to the HoursActivity member that does the work.
 * OnCreate builds the layout before it creates the presenter, so the table and buttons the
 * presenter drives already exist when Initialize runs. The chosen employees arrive as strings
 * rebuilt with Mitarbeiter.FromString and are paired with the hours list by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using GalriRo.DataStructures;
using GalriRo.EmployeesModule;

namespace GalriRo
{
    /// <summary>
    /// Employees and their hours for a booking or a planting. Reads the chosen employees and their
    /// hours and returns them under "selectedEmployees" and "selectedPlantingEmployees".
    /// </summary>
    [Activity(Label = "@string/SaatPflMitarbeiter_Titel", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Landscape)]
    public class EmployeesActivity : HoursActivity<Mitarbeiter>, IEmployeesView
    {
        /// <summary>
        /// Handlers are attached to EntrySelected itself, which the selection dialog raises once
        /// for each ticked employee.
        /// </summary>
        public event Action<Mitarbeiter> EmployeeSelected { add { EntrySelected += value; } remove { EntrySelected -= value; } }

        /// <summary>
        /// The list holds the table's selected row ids at the moment the remove button is pressed.
        /// </summary>
        public event Action<List<int>> EmployeesDeleted { add { EntriesDeleted += value; } remove { EntriesDeleted -= value; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ShowHoursLayout(Resource.String.EmployeesTableTitle, Resource.String.AddEmployee, Resource.String.RemoveEmployee);

            new EmployeesPresenter(this)
            {
                // The caller must pass both lists. The hours list is taken as given, so its order
                // must match the employees.
                SelectedEmployees = Intent.GetStringArrayListExtra("selectedEmployees").Select(Mitarbeiter.FromString).ToList(),
                SelectedEmployeesHours = Intent.GetStringArrayListExtra("selectedEmployeesHours").ToList()
            }.Initialize();
        }

        public void AddEmployee(string employeeFullName, string hours)
        {
            AddRow(employeeFullName, hours);
        }

        public void ShowEmployees(List<Mitarbeiter> list)
        {
            // Each employee is listed as surname, comma, first name, and the dialog title reuses
            // the add button's text.
            ShowForSelection(list, employee => employee.Nachname + ", " + employee.Vorname, Resource.String.AddEmployee);
        }

        public void DeleteEmployee(int position)
        {
            DeleteRow(position);
        }

        public void FinishEmployeesActivity(List<string> selectedEmployees, List<string> selectedPlantingEmployees)
        {
            FinishWith("selectedEmployees", selectedEmployees, "selectedPlantingEmployees", selectedPlantingEmployees);
        }

        public void ShowAllEmployeeSelectedMessage()
        {
            ShowMessage(Resource.String.AllEmployeeSelectedMessage);
        }
    }
}
