using System.Runtime.InteropServices;
using System.Text;
using GalriRo.DataStructures;
using GalriRo.Repositories;

namespace GalriRo
{
	class LicenceManagerEx
	{
		const CallingConvention callingConvention = CallingConvention.StdCall;
		const CharSet charset = CharSet.Auto;

		#if WIN64
		const string Libname = "PeltatorLicenceManager64.dll";
		#elif WIN32
		const string Libname = "PeltatorLicenceManager.dll";
		#else
		const string Libname = "libPeltator.System.FS.so";
		#endif


		[DllImport (Libname, EntryPoint = "PeltatorLicVerifyKey", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int PeltatorLicVerifyKey (string pHardwareId, string pProgrammcode, string pLicenseKey);

		[DllImport (Libname, EntryPoint = "PeltatorLicVerifyKeyEx", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int PeltatorLicVerifyKeyEx (string pLetterCode, string pLicenseKey);

		[DllImport (Libname, EntryPoint = "PeltatorLicVerifyKeyExW", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
		public static extern int PeltatorLicVerifyKeyW (string pLetterCode, string pLicenseKey);

		[DllImport (Libname, EntryPoint = "PeltatorLicGetLetterCode", SetLastError = false,
			CharSet = CharSet.Auto, ExactSpelling = false,
			CallingConvention = CallingConvention.StdCall)]
		static extern bool PeltatorLicGetLetterCode (string pHardwareId, string pProgrammcode, ref StringBuilder pLetterCode, int bufferSizeLetterCode);


		public static string FormatLetterCode (string letterCode)
		{
			var formatLetterCode = "";

			for (int i = 0; i < letterCode.Length; i++)
			{
				formatLetterCode += letterCode[i].ToString ();
				if (i + 1 != letterCode.Length && (i + 1) % 3 == 0)
					formatLetterCode += "-";
			}
			return formatLetterCode;
		}

		public static bool PeltatorLicGetLetterCode (string sHardwareId, string sProgrammcode, out string sLetterCode)
		{
			sLetterCode = "";
			var sb = new StringBuilder (21);
			var sucess = PeltatorLicGetLetterCode (sHardwareId, sProgrammcode, ref sb, 20);
			if (sucess)
				sLetterCode = sb.ToString ();
			return sucess;
		}
	}
}
