/*
 * Runs the planting screen from the hub on a fresh host data folder, with the plot chosen from
 * master data written straight to the database. Calculate types only the values it is given, picks
 * which of amount, amount per hectare and area is computed, and presses the calculate button. The
 * tests then read the screen text for the result, for the disabled Next button or for a dialog
 * message. The full flow goes on through the employee and machine hours screens and checks the
 * saved planting and the app's log.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Device;
using GalriRo.DataStructures;
using GalriRo.Repositories;
using GalriRo.Tests.Data;
using Xunit;

namespace GalriRo.Tests.App
{
    /// <summary>
    /// The planting screen from the hub, with its plot list and calculator, on the device's host.
    /// </summary>
    public class PlantingScreenTests
    {
        /// <summary>
        /// The Next button as it renders after a failed or incomplete calculation; a successful one
        /// leaves this line out of the screen.
        /// </summary>
        const string NextDisabled = "Button MibelioIsPlantingMaster_Button_Next \"Weiter\" [disabled]";

        /// <summary>The planting screen from the hub, with plot A1 (2 ha) of PlantingTests' master data chosen.</summary>
        static Host OpenPlantingWithPlot()
        {
            // Each host gets its own random temp folder, so databases and logs of different tests
            // do not mix.
            var host = new Host(Path.Combine(Path.GetTempPath(), "galriro-" + Path.GetRandomFileName()));
            host.Execute("wait");
            // Master data is written after the first wait, once the launcher has created the
            // database.
            PlantingTests.MasterData();
            host.Execute("click imageButton2");
            host.Execute("click MibelioIsPlanting_EditText_Parzelle");
            // Picks the first row of the plot list, plot A1.
            host.Execute("item list 0");
            host.Execute("wait");
            return host;
        }

        /// <summary>Chooses the computed value (none: the amount, as the screen starts), types the given values and calculates.</summary>
        static string Calculate(Host host, string computed, string amount, string amountPerHa, string area)
        {
            // Null keeps the mode the screen starts in, which computes the amount.
            if (computed != null)
                host.Execute("check MibelioIsPlanting_RadioButton_" + computed);
            // An empty value leaves its field untouched: "Aufwand " + "" ends with a space and is
            // skipped, so Calculate(host, null, "", "200", "1.5") types only the amount per ha and
            // the area.
            foreach (var field in new[] { "Aufwand " + amount, "AufwandProHa " + amountPerHa, "EditText_Flaeche " + area })
                if (!field.EndsWith(" "))
                    host.Execute("type MibelioIsPlanting_EditText_" + field);
            return host.Execute("click MibelioIsPlanting_Button_Berechnen");
        }

        /// <summary>
        /// Under a German culture, as on the farm's devices: the hours come back from the hours
        /// screens as "2.5" and must not be read as 25.
        /// </summary>
        [Fact]
        public void PlantingIsComputedAndSavedFromTheHubWithItsEmployeesAndMachines()
        {
            var culture = CultureInfo.CurrentCulture;
            // The culture is switched for the whole test and restored in finally, so later tests
            // in the process keep the culture they had.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var host = OpenPlantingWithPlot();
                new SQLitePCLMitarbeiterRepository().Save(new List<IBaseEntity> { new Mitarbeiter { Id = 5, Nummer = 5, Vorname = "Anna", Nachname = "Berger" } });
                new SQLitePCLMaschinenRepository().Save(new List<IBaseEntity> { new Maschine { Id = 6, Nummer = 6, Bezeichnung = "Traktor" } });

                // 200 per ha on 1.5 ha gives an amount of 300, which the saved set is checked for
                // below.
                Calculate(host, null, "", "200", "1.5");
                // Each command must leave no error; the sequence sets the order number and
                // valid-from date, moves on, then picks the first employee and enters 2.5 hours,
                // and on the next screen picks the first machine and enters 3 hours.
                foreach (var command in new[] { "type MibelioIsPlanting_EditText_Ordnungsnummer 7", "click MibelioIsPlanting_EditText_GueltigAm", "type datePicker 01.04.2016", "dialog positive",
                    "click MibelioIsPlantingMaster_Button_Next", "click btnHinzu", "dialog 0", "dialog positive", "click btnEditAll", "type #666 2.5", "dialog positive", "click btnNext",
                    "click btnHinzu", "dialog 0", "dialog positive", "click btnEditAll", "type #666 3", "dialog positive", "click btnNext" })
                {
                    host.Execute(command);
                    Assert.Null(host.LastError);
                }

                // The planting made on the device is read back under id -1.
                var planting = new SQLitePCLPflanzungenRepository().KomplettPflanzungHolen(-1);
                Assert.Equal("A1 - Elsanta - Erdbeere", planting.Satz.Bezeichnung);
                // Amount, amount per ha and area are compared as one array, so a mismatch shows
                // all three values.
                Assert.Equal(new[] { 300f, 200f, 1.5f }, new[] { planting.Satz.Gesamtmenge, planting.Satz.MengeProHa, planting.Satz.Flaeche });
                Assert.Equal(new DateTime(2016, 4, 1), planting.Satz.GueltigVon);
                Assert.Equal("7", planting.Satz.Nummer);
                Assert.Equal(2.5f, Assert.Single(planting.PflanzungMitarbeiter).Stunden);
                Assert.Equal(3f, Assert.Single(planting.PflanzungMaschinen).Stunden);
                Assert.IsType<MainActivity>(host.CurrentActivity);
                Assert.Empty(host.Crashes);
                // FileShare.ReadWrite lets the log be read while another handle still has it open
                // for writing.
                using (var log = new StreamReader(new FileStream(Path.Combine(host.DataFolder, "data", "galriro.galriro", "files", "galriro.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    Assert.Contains("1 employees are selected...", log.ReadToEnd());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Worked values: 2500 per ha × 1.5 ha = 3750; 1000 / 1.5 ha ≈ 666.67, shown as 666; 1000 /
        /// 800 per ha = 1.25 ha.
        /// </summary>
        [Theory]
        [InlineData(null, "", "2500", "1.5", "Aufwand \"3750\"")]
        [InlineData("AufwandProHa", "1000", "", "1.5", "AufwandProHa \"666\"")]
        [InlineData("Flaeche", "1000", "800", "", "EditText_Flaeche \"1.25\"")]
        public void EachModeComputesItsValueFromTheOtherTwo(string computed, string amount, string amountPerHa, string area, string result)
        {
            var host = OpenPlantingWithPlot();

            var screen = Calculate(host, computed, amount, amountPerHa, area);

            Assert.Contains("MibelioIsPlanting_EditText_" + result, screen);
            // A successful calculation enables Next.
            Assert.DoesNotContain(NextDisabled, screen);
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// 2500 per ha with 3 ha exceeds plot A1's 2 ha; 1000 / 400 gives 2.5 ha, also too large; a
        /// missing area computes nothing and opens no dialog; a zero amount per ha is refused with
        /// its own message.
        /// </summary>
        [Theory]
        [InlineData(null, "", "2500", "3", "Die Fläche ist größer als die Fläche der Parzelle.")]
        [InlineData("Flaeche", "1000", "400", "", "Die Fläche ist größer als die Fläche der Parzelle.")]
        [InlineData(null, "", "2500", "", null)]
        [InlineData("Flaeche", "1000", "0", "", "Fläche und Menge pro ha dürfen nicht 0 sein.")]
        public void AreaLargerThanThePlotOrAMissingValueComputesNothing(string computed, string amount, string amountPerHa, string area, string message)
        {
            var host = OpenPlantingWithPlot();

            var screen = Calculate(host, computed, amount, amountPerHa, area);

            Assert.Contains(NextDisabled, screen);
            // A null message means no dialog may appear; the screen text marks dialogs with "--
            // dialog".
            if (message == null)
                Assert.DoesNotContain("-- dialog", screen);
            else
                Assert.Contains("message \"" + message + "\"", screen);
            Assert.Empty(host.Crashes);
        }
    }
}
