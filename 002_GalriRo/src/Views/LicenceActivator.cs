using System;
using GalriRo.Repositories;
using Peltator.Android;

namespace GalriRo.Views
{
    /// <summary>
    /// Checks licences through the native licence manager, against the letter code of this device.
    /// </summary>
    internal class LicenceActivator : ILicenceActivator
    {
        /// <summary>
        /// The program code the licence manager knows this app by.
        /// </summary>
        private const string PROGRAM_CODE = "GALRIRO";

        /// <summary>
        /// What PeltatorLicVerifyKeyEx answers for a valid key.
        /// </summary>
        private const int LICENCE_VALID = 1;

        public bool IsLicenceValid()
        {
            return IsLicenceValid(new SQLiteLicenceRepository().Get());
        }

        public bool IsLicenceValid(string licence)
        {
            return LicenceValidatorSingleton.Instance.VerifyKeyEx(GetLetterCode(), licence) == LICENCE_VALID;
        }

        public String GetLetterCode()
        {
            string letterCode;
            LicenceValidatorSingleton.Instance.GetLetterCode(ResourceValues.GenerateHardwareId(), PROGRAM_CODE, out letterCode);
            return letterCode;
        }
    }
}
