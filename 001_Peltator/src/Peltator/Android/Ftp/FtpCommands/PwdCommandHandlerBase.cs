/*
 * Replies 257 with the session's current directory in quotes and changes nothing.
 */
namespace Peltator.Android.Ftp.FtpCommands
{
    /// <summary>
    /// Replies 257 with the current directory.
    /// </summary>
    internal abstract class PwdCommandHandlerBase : FtpCommandHandler
    {
        protected PwdCommandHandlerBase(string sCommand, FtpConnectionObject connectionObject)
            : base(sCommand, connectionObject)
        {
        }

        protected override string OnProcess(string sMessage)
        {
            // The argument is ignored; a new session replies with "/".
            return GetMessage(257, "\"" + ConnectionObject.CurrentDirectory + "\" is current directory.");
        }
    }
}
