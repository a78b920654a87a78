/*
 * Snapshot carrying one state value of type T, readable and writable.
 */
namespace GalriRo.MibelioIsPlanting
{
    public interface IMemento<T>
    {
        T State { get; set; }
    }
}
