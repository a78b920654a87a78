/*
 * Starts the app's activity through WidgetTests.Start and checks device-facing helpers against it.
 * ResourceValues and CultureInfo cover manifest data and language names, and WiFi covers switching
 * off and on. DirectoryHelper and the InterAppFileSystem screen are driven by text commands sent
 * through host.Execute, and Zipping and Unzipping get a round trip. Locale.Default is
 * process-wide, so the language test restores it in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Peltator.Android;
using Peltator.Android.Directory;
using Peltator.Android.Network;
using Peltator.Android.Zip;
using Xunit;

namespace GalriRo.Tests.Peltator
{
    /// <summary>
    /// App and device information, Wi-Fi, files and the file browser, zip, on the stand-in device.
    /// </summary>
    public class DeviceTests
    {
        [Fact]
        public void L15_ManifestAndLanguage()
        {
            Activity activity;
            WidgetTests.Start(out activity);
            var values = new ResourceValues(activity);
            Assert.Equal("2.4.0", values.GetVersionName());
            Assert.Equal("IceCreamSandwich", values.GetTargetApiName());
            Assert.Contains("peltator.android.directory.InterAppFileSystem", values.GetActivities());

            // The current default locale is kept so the finally block can put it back for later
            // tests.
            var device = Java.Util.Locale.Default;
            try
            {
                // Under the locale in place at the start, the expected three-letter lookup name is
                // German.
                Assert.Equal("German", new CultureInfo(activity).GetCultureName(CultureInfo.Standard.ISO3));
                Java.Util.Locale.Default = new Java.Util.Locale("xx");
                // A language code the lookup does not know falls back to the English/American
                // name.
                Assert.Equal("English/American", new CultureInfo(activity).GetCultureName());
                // The platform reports the current three-letter (terminology) codes.
                var names = new[] { "nl", "mk", "hr", "sr", "ga", "gd" }.Select(language =>
                {
                    // Select is lazy, so these locale changes happen only when ToArray runs, which
                    // is still inside the try block. The names come back in input order.
                    Java.Util.Locale.Default = new Java.Util.Locale(language);
                    return new CultureInfo(activity).GetCultureName(CultureInfo.Standard.ISO3);
                }).ToArray();
                Assert.Equal(new[] { "Dutch", "Macedonian", "Croatian", "Serbian", "Irish", "Gaelic (Scots)" }, names);
            }
            finally
            {
                Java.Util.Locale.Default = device;
            }
        }

        [Fact]
        public void L16_WiFiSwitchedOffAndOn()
        {
            Activity activity;
            WidgetTests.Start(out activity);
            var wifi = new WiFi(activity);
            // DisableWiFi returns true and the state reads Disabled at once. With Wi-Fi off, the
            // IP string is 0.0.0.0.
            Assert.True(wifi.DisableWiFi());
            Assert.Equal(WifiState.Disabled, wifi.State);
            Assert.Equal("0.0.0.0", wifi.GetWiFiIpString());
            Assert.True(wifi.EnableWiFi());
            Assert.True(wifi.EnableState);
        }

        [Fact]
        public void L17_AssetCopiedAndOpenedInTheFileBrowser()
        {
            Activity activity;
            var host = WidgetTests.Start(out activity);
            var folder = Path.Combine(host.DataFolder, "browse");
            var sub = Path.Combine(folder, "sub");
            Directory.CreateDirectory(sub);
            // Copies the asset into a subfolder, then compares it byte for byte with the same file
            // under the test's Assets folder.
            Assert.True(DirectoryHelper.CopyFileFromAssets("ddl_galriro_2_4_0.sql", Path.Combine(sub, "ddl.sql"), activity));
            Assert.Equal(File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets", "ddl_galriro_2_4_0.sql")), File.ReadAllBytes(Path.Combine(sub, "ddl.sql")));

            // The Start extra is the folder the browser opens. The wait command returns the screen
            // text, whose header line shows that path.
            activity.StartActivity(new Intent(activity, typeof(InterAppFileSystem)).PutExtra("Start", folder));
            Assert.Contains("== " + folder + " (InterAppFileSystem) ==", host.Execute("wait"));
            // A tap on the folder's row opens the menu with the file-only "Details" off.
            Assert.Contains("#3 \"Details\" [disabled]", host.Execute("click \"" + sub + "\""));
            // Öffnen on the tapped folder moves the browser into it, and the new screen lists
            // ddl.sql.
            var screen = host.Execute("menu Öffnen");
            Assert.Contains("== " + sub + " (InterAppFileSystem) ==", screen);
            Assert.Contains("\"" + Path.Combine(sub, "ddl.sql") + "\"", screen);

            // With no row selected "Löschen" is off; a rename to a name already taken shows the failure
            // and keeps both files.
            Assert.StartsWith("! menu item 'Löschen' is disabled", host.Execute("menu Löschen"));
            // A second file gives the rename a target name that is already taken.
            File.WriteAllText(Path.Combine(sub, "other.sql"), "");
            host.Execute("click \"" + Path.Combine(sub, "ddl.sql") + "\"");
            host.Execute("menu Umbennen");
            host.Execute("type #666 other");
            // Confirming shows a message naming other.sql. The second positive closes that
            // message, and ddl.sql must still exist.
            Assert.Matches("  message \".*other\\.sql", host.Execute("dialog positive"));
            host.Execute("dialog positive");
            Assert.True(File.Exists(Path.Combine(sub, "ddl.sql")));
            // "Zurück" at the root stays there.
            activity.StartActivity(new Intent(activity, typeof(InterAppFileSystem)).PutExtra("Start", "/"));
            host.Execute("wait");
            // The screen header after Zurück is still the root.
            Assert.StartsWith("== / (InterAppFileSystem) ==", host.Execute("menu Zurück"));
            // The host must have recorded no crash during the whole run.
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void L18_ZipRoundTripAndAMissingSource()
        {
            Activity activity;
            WidgetTests.Start(out activity);
            var files = activity.FilesDir.AbsolutePath;
            var source = Path.Combine(files, "field");
            Directory.CreateDirectory(Path.Combine(source, "maps"));
            File.WriteAllText(Path.Combine(source, "notes.txt"), "Weizen");
            // 70000 bytes in a nested folder, so the round trip covers a subfolder and a file
            // larger than 65536 bytes.
            File.WriteAllBytes(Path.Combine(source, "maps", "zones.bin"), Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray());
            var archive = Path.Combine(files, "field.zip");
            var target = Path.Combine(files, "unpacked", "here");

            Assert.Equal(SuccessState.Succeeded, new Zipping(source, archive).Start());
            // Neither level of the target exists yet. The archive unpacks under target/field,
            // keeping the source folder's name, as the comparison below shows.
            Assert.Equal(SuccessState.Succeeded, new Unzipping(archive, target).Start());
            foreach (var file in new[] { "notes.txt", Path.Combine("maps", "zones.bin") })
                Assert.Equal(File.ReadAllBytes(Path.Combine(source, file)), File.ReadAllBytes(Path.Combine(target, "field", file)));

            // A missing source folder or archive comes back as UndefinedSource rather than an
            // exception.
            Assert.Equal(SuccessState.UndefinedSource, new Zipping(Path.Combine(files, "none"), archive).Start());
            Assert.Equal(SuccessState.UndefinedSource, new Unzipping(Path.Combine(files, "none.zip"), target).Start());
        }
    }
}
