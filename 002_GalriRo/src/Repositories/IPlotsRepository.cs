/*
 * Looks up plots: all of them, or one by id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IPlotsRepository
    {
        List<Parzelle> GetAll();

        Parzelle GetById(int id);
    }
}
