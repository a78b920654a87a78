/*
 * Reads the running app's own package details, theme text sizes and device build properties
 * through an Android Context. Instance methods query the PackageManager for the Context's own
 * package name on every call, so results reflect the installed package at call time. Static
 * methods read only the Build fields and need no Context. GetIntValue turns a theme
 * text-appearance attribute into a pixel size in two steps, first to a style and then to that
 * style's text size.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Content;
using Android.Util;
using Android.Content.Res;
using Android.OS;

namespace Peltator.Android
{
    /// <summary>
    /// Sample:
    /// ResourceValues a = new ResourceValues(this);
    ///              pInfo.Text += "\nVer: " + "\t" + a.GetVersionName();
    ///              pInfo.Text += "\nVerCODE: " + "\t" + a.GetVersionCode();
    ///              pInfo.Text += "\nPackeg: " + "\t" + a.GetPackageName();
    ///              pInfo.Text += "\nVerCODE: " + "\t" + a.GetApplicationIconId();
    ///              pInfo.Text += "\nLast Update: " + "\t" + a.GetLastUpdateTime().ToString("dd.MM.yyy HH:mm:ss");
    ///              pInfo.Text += "\nFirst Instalation: " + "\t" + a.GetFirstInstallTime().ToString("dd.MM.yyyy HH:mm:ss");
    ///              pInfo.Text += "\nTarget API: " + "\t" + a.GetTargetApiName();
    ///              pInfo.Text += "\nTarget Level: " + "\t" + a.GetTargetApiLevel();
    /// 
    ///                      foreach (var item in a.GetActivities())
    ///                          Console.WriteLine("Activitie: {0}", item);
    ///                      foreach (var root in a.GetRequestedPermissions())
    ///                          Console.WriteLine("Permissions: {0}", root);
    /// </summary>
    public class ResourceValues
    {
        /// <summary>
        /// Every instance method reads through this Context, so it must be non-null before any of
        /// them is called.
        /// </summary>
        private Context m_Context = null;

        public ResourceValues(Context context)
        {
            m_Context = context;
        }
        /// <summary>
        /// Returns the large text appearance's text size in pixels, or -1 when the style defines
        /// none.
        /// </summary>
        public int GetTextAppearanceLarge()
        {
            return GetIntValue(
                global::Android.Resource.Attribute.TextAppearanceLarge,
                global::Android.Resource.Attribute.TextSize);
        }
        public int GetTextAppearanceMedium()
        {
           return GetIntValue(
                global::Android.Resource.Attribute.TextAppearanceMedium,
                global::Android.Resource.Attribute.TextSize);
        }
        public int GetTextAppearanceSmall()
        {
            return GetIntValue(
                global::Android.Resource.Attribute.TextAppearanceSmall,
                global::Android.Resource.Attribute.TextSize);
        }


        /// <summary>
        /// Flags 0 requests only the base PackageInfo, which carries the version, name and
        /// ApplicationInfo.
        /// </summary>
        public int GetVersionCode()
        {
            return m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, 0).VersionCode;
        }
        public string GetVersionName()
        {
            return m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, 0).VersionName;
        }
        public IList<string> GetRequestedPermissions()
        {
            // The Permissions flag is needed here, because RequestedPermissions is filled only
            // when it is requested.
            return m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, global::Android.Content.PM.PackageInfoFlags.Permissions).RequestedPermissions;
        }
        public string GetPackageName()
        {
            return m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, 0).PackageName;
        }
        [ObsoleteAttribute("Don Not Use: Linking for Method not work")]
        public DateTime GetLastUpdateTime()
        {

            return DateTime.Now;
        }
        [ObsoleteAttribute("Don Not Use: Linking for Method not work")]
        public DateTime GetFirstInstallTime()
        {

            return DateTime.Now;
        }
        public global::Android.Graphics.Drawables.Drawable GetApplicationIcon()
        {
           // Uses the icon resource id from ApplicationInfo, the same value GetApplicationIconId
           // returns, and loads that drawable from this Context's Resources.
           return m_Context.Resources.GetDrawable(m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, 0).ApplicationInfo.Icon);
        }
        public int GetApplicationIconId()
        {
            return m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, 0).ApplicationInfo.Icon;
        }
        public string GetTargetApiName()
        {
            // Converts the TargetSdkVersion value to text, while GetTargetApiLevel casts the same
            // value to its numeric API level.
            return m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, 0).ApplicationInfo.TargetSdkVersion.ToString();
        }
        public int GetTargetApiLevel()
        {
            return (int)m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, 0).ApplicationInfo.TargetSdkVersion;
        }
        public string[] GetActivities()
        {
            // The Activities flag makes the package info include activities; a null or empty list
            // falls through to the empty array, so callers never get null.
            if (m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, global::Android.Content.PM.PackageInfoFlags.Activities).Activities != null
               && m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, global::Android.Content.PM.PackageInfoFlags.Activities).Activities.Count > 0)
                return m_Context.PackageManager.GetPackageInfo(m_Context.PackageName, global::Android.Content.PM.PackageInfoFlags.Activities).Activities.Select(r => r.Name).ToArray();
            return new string[] { };
        }
        public static string[] GetBuild()
        {
            // Entries alternate label and value: even indexes hold a field name and the following
            // odd index holds its Build value, giving 13 pairs and 26 entries.
            return new string[] { "Board"
        ,Build.Board
        ,"Brand"
        ,Build.Brand
        ,"CpuAbi"
        ,Build.CpuAbi
        ,"Display"
        ,Build.Display
        ,"Device"
        ,Build.Device
        ,"Host"
        ,Build.Host
        ,"Manufacturer"
        ,Build.Manufacturer
        ,"Product"
        ,Build.Product
        ,"Type"
        ,Build.Type
        ,"Model"
        ,Build.Model
        ,"Tags"
        ,Build.Tags
        ,"User"
        ,Build.User
        ,"Id"
        ,Build.Id};
        }
        public static string GenerateHardwareId()
        {
            // Seeding with the model name's length makes the sequence repeat on the same device,
            // so the letters come out the same on every call.
            Random random = new System.Random((Build.Model.Length));
            Convert.ToChar(random.Next(65, 90));
            // Next(65, 90) excludes 90, so each letter is 'A' to 'Y'. Each length % 10 adds one
            // digit, giving 2 letters plus 13 digits; for example, a 13-character Brand adds the
            // digit 3.
            string hardwareid = Convert.ToChar(random.Next(65, 90)).ToString()
                + Convert.ToChar(random.Next(65, 90)).ToString()

                + (Build.Board.Length % 10)
                + (Build.Brand.Length % 10)
                + (Build.CpuAbi.Length % 10)
                + (Build.Device.Length % 10)
                + (Build.Display.Length % 10)
                + (Build.Host.Length % 10)
                + (Build.Id.Length % 10)
                + (Build.Manufacturer.Length % 10)
                + (Build.Model.Length % 10)
                + (Build.Product.Length % 10)
                + (Build.Tags.Length % 10)
                + (Build.Type.Length % 10)
                + (Build.User.Length % 10);
            Console.WriteLine("HardwareID: {0}", hardwareid);
            return hardwareid;
        }

        /// <summary>
        /// value is a theme attribute that points to a style, and attributeType is the attribute
        /// read from that style.
        /// </summary>
        private int GetIntValue(int value, int attributeType)
        {
            // Locking on the shared Context means instances that use the same Context resolve one
            // value at a time.
            lock (m_Context)
            {
                TypedValue typedValue = new TypedValue();
                // With resolveRefs true, typedValue.Data holds the resource id of the style that
                // the theme attribute refers to.
                m_Context.Theme.ResolveAttribute(value, typedValue, true);
                int[] attribute = new int[] { attributeType };
                TypedArray array = m_Context.ObtainStyledAttributes(typedValue.Data, attribute);
                // Index 0 matches the single entry in the attribute array; when the style has no
                // value there, -1 is returned.
                return array.GetDimensionPixelSize(
                    0, -1);
            }
        }
    }
}
