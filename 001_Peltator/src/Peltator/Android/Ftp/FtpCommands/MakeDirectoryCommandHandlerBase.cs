/*
 * Resolves the argument to a path from the root, has the session's file system create it, and
 * replies 257 with that quoted path or 550 on failure.
 */
namespace Peltator.Android.Ftp.FtpCommands
{
    /// <summary>
    /// Creates the directory named by the argument: 257 on success, 550 otherwise.
    /// </summary>
    internal abstract class MakeDirectoryCommandHandlerBase : FtpCommandHandler
    {
        protected MakeDirectoryCommandHandlerBase(string sCommand, FtpConnectionObject connectionObject)
            : base(sCommand, connectionObject)
        {
        }

        protected override string OnProcess(string sMessage)
        {
            string sPath = GetPath(sMessage);
            if (!ConnectionObject.FileSystemObject.CreateDirectory(sPath))
            {
                return GetMessage(550, "Couldn't create directory.");
            }
            // Example: argument docs with current directory /home replies 257 "/home/docs"
            // directory created.
            return GetMessage(257, "\"" + sPath + "\" directory created.");
        }
    }
}
