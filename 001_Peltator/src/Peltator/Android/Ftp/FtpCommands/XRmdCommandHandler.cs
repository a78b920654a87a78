/*
 * Handles the XRMD command by passing that name and the connection to the remove-directory base
 * handler, adding no logic of its own.
 */
namespace Peltator.Android.Ftp.FtpCommands
{
    internal class XRmdCommandHandler : RemoveDirectoryCommandHandlerBase 
    {
        #region Constructor

        public XRmdCommandHandler(FtpConnectionObject connectionObject) : base("XRMD", connectionObject) { }

        #endregion
    }
}
