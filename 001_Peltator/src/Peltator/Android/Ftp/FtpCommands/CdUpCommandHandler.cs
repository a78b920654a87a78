/*
 * Handles the FTP CDUP command by cutting the connection's current directory back to its parent;
 * at "/" it leaves the directory as it is and replies 300.
 */
using System;


namespace Peltator.Android.Ftp.FtpCommands
{
	internal class CdUpCommandHandler : FtpCommandHandler
	{
		public CdUpCommandHandler(FtpConnectionObject connectionObject) : base("CDUP", connectionObject)
		{
		}
		
		protected override string OnProcess(string sMessage)
		{
			if (ConnectionObject.CurrentDirectory.Equals("/"))
			{
				return GetMessage(300, "\"" + ConnectionObject.CurrentDirectory + "\" Root Directory.");
			}
			// Everything before the last slash is kept, so "/a/b" becomes "/a", while "/a" gives
			// an empty string that the next check turns into "/".
			string newpath = ConnectionObject.CurrentDirectory.Substring(0, ConnectionObject.CurrentDirectory.LastIndexOf("/"));
			if(string.IsNullOrEmpty(newpath))
				newpath = "/";
			ConnectionObject.CurrentDirectory = newpath;
			return GetMessage(250, "\"" + ConnectionObject.CurrentDirectory + "\" CDUP Successful.");
		}
	}
}
