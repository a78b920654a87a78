/*
 * Adapts the shared hours screen to machines: the presenter talks to the machine-named events and
 * methods, and each of them hands over directly to the HoursActivity member doing the work. The
 * layout is set up in OnCreate before the presenter is built, so its Initialize finds the table
 * and buttons ready. Incoming machines are strings rebuilt with Maschine.FromString and matched to
 * the hours list by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using GalriRo.DataStructures;
using GalriRo.MachinesModule;

namespace GalriRo
{
    /// <summary>
    /// Machines and their hours for a booking or a planting. Reads the chosen machines and their
    /// hours and returns them under "selectedMachines" and "selectedPlantingMachines".
    /// </summary>
    [Activity(Label = "@string/SaatPflMaschinen_Titel", Theme = "@android:style/Theme.Holo.Light", ScreenOrientation = ScreenOrientation.Landscape)]
    public class MachinesActivity : HoursActivity<Maschine>, IMachinesView
    {
        public event Action<Maschine> MachineSelected { add { EntrySelected += value; } remove { EntrySelected -= value; } }

        /// <summary>
        /// The ids are those of the rows selected in the table when the remove button is pressed.
        /// </summary>
        public event Action<List<int>> MachinesDeleted { add { EntriesDeleted += value; } remove { EntriesDeleted -= value; } }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ShowHoursLayout(Resource.String.MachinesTableTitle, Resource.String.AddMachine, Resource.String.RemoveMachine);

            new MachinesPresenter(this)
            {
                SelectedMachines = Intent.GetStringArrayListExtra("selectedMachines").Select(Maschine.FromString).ToList(),
                SelectedMachinesHours = Intent.GetStringArrayListExtra("selectedMachinesHours").ToList()
            }.Initialize();
        }

        public void AddMachine(string machineName, string hours)
        {
            AddRow(machineName, hours);
        }

        public void ShowMachinesForSelection(List<Maschine> list)
        {
            // Each machine is listed by its Bezeichnung alone, and the dialog title reuses the add
            // button's text.
            ShowForSelection(list, machine => machine.Bezeichnung, Resource.String.AddMachine);
        }

        public void DeleteMachine(int position)
        {
            DeleteRow(position);
        }

        /// <summary>
        /// Both lists are returned exactly as the presenter built them, so it decides their
        /// contents and order.
        /// </summary>
        public void FinishMachinesActivity(List<string> selectedMachines, List<string> selectedPlantingMachines)
        {
            FinishWith("selectedMachines", selectedMachines, "selectedPlantingMachines", selectedPlantingMachines);
        }

        public void ShowAllMachinesSelectedMessage()
        {
            ShowMessage(Resource.String.AllMachinesSelectedMessage);
        }
    }
}
