/*
 * Saves its state into a memento and restores it from one.
 */
namespace GalriRo.MibelioIsPlanting
{
    public interface IOriginator<T>
    {
        void SetMemento(IMemento<T> memento);

        IMemento<T> CreateMemento();
    }
}
