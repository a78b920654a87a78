using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Lists cultures: all, or only those having at least one set or at least one ilk.
    /// </summary>
    interface IKulturartenRepository
    {
        List<Kulturart> GetAll();

        List<Kulturart> GetAllOnAtLeastOneSet();

        List<Kulturart> GetCulturesWithAtLeastOneIlk();

        List<Kulturart> GetCulturesWithAtLeastOneSet();
    }
}
