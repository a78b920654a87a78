/*
 * Handles the FTP CWD command: the argument is turned into a path by GetPath and stored as the
 * current directory only if the connection's file system reports it exists.
 */
using System.Security.Cryptography.X509Certificates;

namespace Peltator.Android.Ftp.FtpCommands
{
	internal class CwdCommandHandler : FtpCommandHandler
	{
		public CwdCommandHandler(FtpConnectionObject connectionObject) : base("CWD", connectionObject)
		{
        }
		
		protected override string OnProcess(string sMessage)
		{
			string sPath = GetPath(sMessage);
			// On a missing directory the current directory is left unchanged and 550 is returned.
			if (!ConnectionObject.FileSystemObject.DirectoryExists(sPath))
			{
				return GetMessage(550, "Not a valid directory.");
			}
			ConnectionObject.CurrentDirectory = sPath;
			return GetMessage(250, "CWD Successful (" + ConnectionObject.CurrentDirectory + ")");
        }
	}
}
