namespace Peltator.Android.Ftp.FtpCommands
{
    /// <summary>
    /// Removes the directory named by the argument: 250 on success, 550 when it is no directory
    /// or the file system refuses.
    /// </summary>
    internal abstract class RemoveDirectoryCommandHandlerBase : FtpCommandHandler
    {
        protected RemoveDirectoryCommandHandlerBase(string sCommand, FtpConnectionObject connectionObject)
            : base(sCommand, connectionObject)
        {
        }

        protected override string OnProcess(string sMessage)
        {
            string sPath = GetPath(sMessage);
            if (!ConnectionObject.FileSystemObject.DirectoryExists(sPath) ||
                !ConnectionObject.FileSystemObject.Delete(sPath))
            {
                return GetMessage(550, "Couldn't remove directory.");
            }
            return GetMessage(250, "\"" + sPath + "\" removed.");
        }
    }
}
