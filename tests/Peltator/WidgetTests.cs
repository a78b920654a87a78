/*
 * Drives the library's dialogs, list adapters and tables inside a Host that launches
 * WidgetActivity from this assembly. Taps and typing are scripted through Execute commands, and
 * each fact checks both the objects' state and the screen text that Execute returns. Each fact
 * starts its own Host over a new temporary directory. Two facts also check that Host.Crashes stays
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Widget;
using Device;
using Peltator.Android;
using Peltator.Android.Adapter;
using peltator.custom.layout;
using Xunit;

namespace GalriRo.Tests.Peltator
{
    /// <summary>
    /// The library's dialogs, adapters and tables, on the stand-in device.
    /// </summary>
    public class WidgetTests
    {
        /// <summary>An empty screen the tests fill; the device starts it as the launcher of this assembly.</summary>
        [Activity(MainLauncher = true, Label = "Widgets")]
        public class WidgetActivity : Activity
        {
        }

        internal static Host Start(out Activity activity)
        {
            // A random directory name under the temp path keeps each Host's files apart.
            var host = new Host(Path.Combine(Path.GetTempPath(), "peltator-" + Path.GetRandomFileName()), typeof(WidgetActivity).Assembly);
            // The cast throws if the host's current activity is any other type.
            activity = (WidgetActivity)host.CurrentActivity;
            return host;
        }

        [Fact]
        public void L12_DialogsReportTheirResultOnceAndUnlockTheScreen()
        {
            Activity activity;
            var host = Start(out activity);
            var results = new List<string>();

            // While the box is open the screen is held in landscape; answering it sets the
            // orientation back to unspecified.
            new MessageBox(activity, "Löschen?", "Frage", MessageBoxButton.OKCancel).OnButtonClick += (s, r) => results.Add(r.ToString());
            Assert.Equal(ScreenOrientation.Landscape, activity.RequestedOrientation);
            // The negative button reports Cancel for an OKCancel box.
            host.Execute("dialog negative");
            Assert.Equal(ScreenOrientation.Unspecified, activity.RequestedOrientation);

            var edit = new EditMessageBox(activity, "Name", "Umbenennen", MessageBoxButton.OKCancel);
            edit.OnButtonClick += (s, r) => results.Add((r.Result == MessageBoxResult.OK ? "OK" : "?") + " " + r.Msg);
            host.Execute("type #666 Feld 3");
            // The private m_BaseDialog field is read by reflection so the Done editor action can
            // be sent to the edit field with id 666; that submits the typed text as OK without a
            // button press.
            var dialog = (AlertDialog)typeof(EditMessageBox).GetField("m_BaseDialog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(edit);
            dialog.FindViewById<EditText>(666).OnEditorAction(ImeAction.Done);

            new DateTimeMessageBox(activity, "Datum", MessageBoxButton.OK, new DateTime(2024, 1, 31)).OnButtonClick += (s, r) => results.Add((r.Result == MessageBoxResult.OK ? "OK" : "?") + " " + r.DateTime.ToString("yyyy-MM-dd"));
            // The typed 05.03.2024 is read day first, as the 2024-03-05 result shows.
            host.Execute("type #666 05.03.2024");
            var screen = host.Execute("dialog positive");

            // Three results for three dialogs show each reported once, and none is left on screen.
            Assert.Equal(new[] { "Cancel", "OK Feld 3", "OK 2024-03-05" }, results);
            Assert.DoesNotContain("-- dialog", screen);
            Assert.Empty(host.Crashes);
        }

        class Crop : ICheckboxAdapterItem
        {
            public bool CheckedValue { get; set; }
            public string DisplayValue { get; set; }
            public object Anything { get; set; }
        }

        [Fact]
        public void L13_CheckboxAdapterWritesTicksBackToItsItems()
        {
            Activity activity;
            Start(out activity);
            // The adapter holds the Crop items themselves, which is how a tick reaches
            // CheckedValue.
            var adapter = new CheckboxAdapter(activity, new[] { "Weizen", "Gerste", "Mais" }.Select(n => new Crop { DisplayValue = n }).ToArray());

            // Only the last row's box exists yet, as when a list shows only its end.
            var box = (CheckBox)adapter.GetView(2, null, null);
            box.PerformClick();

            Assert.Equal(new[] { "Mais" }, adapter.GetCheckedValues().Select(i => i.DisplayValue));
            // A second request for the same position returns the same view, not a new one.
            Assert.Same(box, adapter.GetView(2, null, null));
            // Clicking again clears the tick, so no item is checked.
            box.PerformClick();
            Assert.Empty(adapter.GetCheckedValues());

            // The other adapters hand out their items as Java objects too.
            var hidden = new StringExAdapter<int>(activity, new[] { new Item<string, int> { VisibleValue = "Weizen", InVisibleValue = 7 } });
            Assert.Equal(7, ((Item<string, int>)hidden.GetItem(0)).InVisibleValue);
            var views = new ViewAdapter<CheckBox>(activity, new object[] { "Gerste", true }, 100);
            // The lowercase "true" shows the bool was not formatted by .NET, whose
            // Boolean.ToString gives "True".
            Assert.Equal(new[] { "Gerste", "true" }, new[] { views.GetItem(0).ToString(), views.GetItem(1).ToString() });
        }

        [Fact]
        public void L14_TablesSelectTappedRowsAndReportCellClicks()
        {
            Activity activity;
            var host = Start(out activity);
            // Three widths, one for each cell of every row added below.
            var table = new TableLayoutEx(activity) { Id = 4711, TextSize = 30, ColumnWidths = new[] { 320, 160, 160 } };
            activity.SetContentView(table);
            var clicks = new List<string>();
            table.CellClick += (s, e) => clicks.Add(e.Row + "," + e.Column);
            foreach (var name in new[] { "A", "B", "C", "D" })
                table.AddRow(new[] { name, "1", "2" }, null, new[] { false, true, true });

            host.Execute("item #4711 3");
            host.Execute("item #4711 1 0"); // the name cell takes no clicks: the row is selected
            host.Execute("item #4711 2 1"); // an amount cell reports its click instead
            // Rows 3 and 1 are selected; row 2 is not, since its tap landed on a clickable cell.
            Assert.Equal(new[] { 1, 3 }, table.GetSelectedRowIds());

            // Deleting B and D leaves A and C, so C becomes row 1, and its second cell is set to
            // 5.
            table.DeleteRow(table.GetSelectedRowIds().ToArray());
            table.SetValue(1, 1, "5");
            var screen = host.Execute("item #4711 1 1");
            Assert.Empty(table.GetSelectedRowIds());
            // Clicks are reported with the indices current at the time: "2,1" before the deletion,
            // "1,1" after it, and neither selects a row.
            Assert.Equal(new[] { "2,1", "1,1" }, clicks);
            Assert.Contains("[1] TableRow", screen);
            Assert.DoesNotContain("[2] TableRow", screen);
            Assert.DoesNotContain("\"B\"", screen);
            Assert.Contains("\"5\"", screen);

            var files = new DataTable();
            files.Columns.Add("Files/Directories");
            files.Rows.Add("a.txt");
            files.Rows.Add("b.txt");
            var grid = new DataGridView(activity) { Id = 4712, DataSource = files };
            var rowClicks = 0;
            grid.RowClickEvent += (s, e) => rowClicks++;
            // Show runs after the data source is set and before the grid is put on screen.
            grid.Show();
            activity.SetContentView(grid);
            Assert.Equal(-1, grid.SelectedIndex);
            host.Execute("item #4712 1");
            // SelectedValue is the tapped row's values as an object array, here its single column.
            Assert.Equal(new object[] { "b.txt" }, grid.SelectedValue);
            Assert.Equal(1, rowClicks);
            Assert.Empty(host.Crashes);
        }
    }
}
