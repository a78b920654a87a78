/*
 * Holder side of a memento pattern, keeping one IMemento of T.
 */
namespace GalriRo.MibelioIsPlanting
{
    public interface ICaretaker<T>
    {
        IMemento<T> Memento { get; set; }
    }
}
