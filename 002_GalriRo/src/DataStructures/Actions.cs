using GalriRo.DataStructures;

namespace GalriRo.DataStructures
{
    /// <summary>
    /// Complete callback.
    /// </summary>
    public delegate void CompleteCallback(bool success, string error);
}
