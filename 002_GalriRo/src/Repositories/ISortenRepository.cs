/*
 * Looks up ilks for one culture id, or one by id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    public interface ISortenRepository
    {
        List<Sorte> GetAll(int cultureId);

        Sorte GetById(int id);
    }
}
