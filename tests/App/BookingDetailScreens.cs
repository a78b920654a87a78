using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Device;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The app after a sync with the DAS stand-in (culture 1 "Kartoffeln" with its indication and
    /// protector, fertilizers "Kalkammonsalpeter" and "Kornkali"), and the booking's detail
    /// screens started from the hub with the extras the booking screen passes.
    /// </summary>
    static class BookingDetailScreens
    {
        internal static Host SyncedApp()
        {
            var host = SyncTests.StartApp(SyncTests.StartServer(Path.Combine(Path.GetTempPath(), "das-" + Path.GetRandomFileName())), "geheim");
            host.Execute("menu Sync");
            Assert.Contains("Synchronisation erfolgreich", host.Execute("wait"));
            host.Execute("dialog positive");
            return host;
        }

        /// <summary>
        /// A new booking from the hub of a synced app: culture 1 on its one set (1.5 ha), the work
        /// type's switch on, then Weiter to its detail screen.
        /// </summary>
        internal static Host BookingFromHub(string workSwitch)
        {
            var host = SyncedApp();
            Run(host, "click imageButton1;click button_select_set;item list 0;item list 0;click buttonNext;check " + workSwitch + ";click button_out");
            return host;
        }

        /// <summary>
        /// From the detail screen's Weiter on: employee and machine hours, after which the booking
        /// is stored and the hub shows again. Returns the stored booking.
        /// </summary>
        internal static KomplettBuchung StoredBooking(Host host)
        {
            Assert.Contains("(MainActivity)", BookingScreenTests.EmployeeAndMachine(host, "8", "2"));
            return new SQLitePCLKomplettBuchungenRepository().KomplettBuchungHolen(-1);
        }

        /// <summary>
        /// A new booking's detail screen for culture 1 on 1.5 ha, with nothing chosen yet.
        /// </summary>
        internal static void Start(Host host, Type screen)
        {
            var hub = host.CurrentActivity;
            var intent = new Intent(hub, screen);
            intent.PutExtra("cultureId", 1);
            intent.PutExtra("area", 1.5f);
            foreach (var key in new[] { "selectedFertilizers", "selectedBookingFertilizers", "selectedIndicators", "selectedBookingIndicators", "selectedProtectors", "selectedBookingProtectors" })
                intent.PutStringArrayListExtra(key, new List<string>());
            hub.StartActivityForResult(intent, 2);
            host.Execute("screen");
        }

        /// <summary>
        /// Runs the commands, separated by ';'; each must be carried out. Returns the last screen.
        /// </summary>
        internal static string Run(Host host, string commands)
        {
            string screen = null;
            foreach (var command in commands.Split(';'))
            {
                screen = host.Execute(command);
                Assert.False(screen.StartsWith("!"), command + "\n" + screen);
            }
            return screen;
        }

        /// <summary>
        /// The cells of a table row as shown, e.g. "Kornkali|200|300".
        /// </summary>
        internal static string Row(Host host, int table, int row)
        {
            var cells = (ViewGroup)host.CurrentActivity.FindViewById<ViewGroup>(table).GetChildAt(row);
            return string.Join("|", Enumerable.Range(0, cells.ChildCount).Select(i => ((TextView)cells.GetChildAt(i)).Text));
        }
    }
}
