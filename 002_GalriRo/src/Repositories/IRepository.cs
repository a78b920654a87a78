using System.Collections.Generic;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Interface repository.
    /// </summary>
    /// <typeparam name="T">Type of the elements in the repository.</typeparam>
    public interface IRepository<T>
    {
        /// <summary>
        /// Saves the specified list of type T.
        /// </summary>
        /// <param name="list">List.</param>
        void Save(IList<T> list);
    }
}
