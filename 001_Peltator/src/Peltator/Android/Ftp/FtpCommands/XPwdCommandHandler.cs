/*
 * Handles the XPWD command by passing that name and the connection to the print-working-directory
 * base handler, adding no logic of its own.
 */
namespace Peltator.Android.Ftp.FtpCommands
{
    internal class XPwdCommandHandler : PwdCommandHandlerBase 
    {
        #region Constructor

        public XPwdCommandHandler(FtpConnectionObject connectionObject) 
            : base("XPWD", connectionObject) 
        {
        }

        #endregion
    }
}
