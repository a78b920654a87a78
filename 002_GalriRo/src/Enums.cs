/*
 * Shared enums: Status is the value that ErrorCallback returns and InterruptDelegate receives, and
 * Mode chooses asynchronous or synchronous execution.
 */
using GalriRo.DataStructures;

namespace GalriRo
{
    /// <summary>
    /// Status.
    /// </summary>
    public enum Status
    {
        Initialized,
        Canceled,
        Started,
        Waiting,
        Running,
        Finished,
        Stopped
    }

    /// <summary>
    /// Mode.
    /// </summary>
    public enum Mode
    {
        Asynchron,
        Synchron
    };
}
