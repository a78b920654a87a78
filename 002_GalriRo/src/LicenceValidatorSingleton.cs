/*
 * Gives one lazily created shared instance that forwards letter-code lookup and key checks to
 * LicenceManagerEx's native calls. It keeps no state and returns their results unchanged.
 */
using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo
{
    public sealed class LicenceValidatorSingleton
    {
        /// <summary>
        /// Lazy&lt;T&gt; in its default mode creates the instance once, on first access to
        /// Instance, even across threads.
        /// </summary>
        private static readonly Lazy<LicenceValidatorSingleton> _instance =
            new Lazy<LicenceValidatorSingleton>(() => new LicenceValidatorSingleton());

        private LicenceValidatorSingleton()
        {
        }

        public static LicenceValidatorSingleton Instance
        {
            get { return _instance.Value; }
        }

        public bool GetLetterCode(string hardwareId, string programmCode, out string letterCode)
        {
            return LicenceManagerEx.PeltatorLicGetLetterCode(hardwareId, programmCode, out letterCode);
        }

        public int VerifyKeyEx(string letterCode, string licence)
        {
            return LicenceManagerEx.PeltatorLicVerifyKeyEx(letterCode, licence);
        }
    }
}
