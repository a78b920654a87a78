/*
 * Handles the XMKD command by passing that name and the connection to the make-directory base
 * handler, adding no logic of its own.
 */
namespace Peltator.Android.Ftp.FtpCommands
{
    internal class XMkdCommandHandler : MakeDirectoryCommandHandlerBase 
    {
        #region Constructor

        public XMkdCommandHandler(FtpConnectionObject connectionObject) : base("XMKD", connectionObject) { }

        #endregion
    }
}
