namespace Peltator.Android.Ftp.FtpCommands
{
    /// <summary>
    /// Base of the command handlers: Process hands the command's argument to OnProcess, which
    /// returns the reply line.
    /// </summary>
    internal abstract class FtpCommandHandler
    {
        protected FtpCommandHandler(string command, FtpConnectionObject connectionObject)
        {
            Command = command;
            ConnectionObject = connectionObject;
        }

        public string Command { get; private set; }

        protected FtpConnectionObject ConnectionObject { get; private set; }

        public string Process(string sMessage)
        {
            return OnProcess(sMessage);
        }

        protected abstract string OnProcess(string sMessage);

        /// <summary>
        /// A reply line: "250 text\r\n".
        /// </summary>
        protected string GetMessage(int nReturnCode, string sMessage)
        {
            return nReturnCode + " " + sMessage + "\r\n";
        }

        /// <summary>
        /// The argument as a path from the root: one starting with '/' as it is, any other
        /// relative to the current directory; an empty one is the current directory.
        /// </summary>
        protected string GetPath(string sPath)
        {
            sPath = (sPath ?? "").Trim();
            if (sPath.Length == 0)
                return ConnectionObject.CurrentDirectory;
            if (sPath.StartsWith("/"))
                return sPath;
            return ConnectionObject.CurrentDirectory.TrimEnd('/') + "/" + sPath;
        }
    }
}
