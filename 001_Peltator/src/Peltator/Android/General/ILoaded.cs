/*
 * Exposes one read-only boolean, Loaded; each implementer decides when it is true.
 */
namespace Peltator.Android.General
{
    public interface ILoaded
    {
        bool Loaded { get; }
    }
}
