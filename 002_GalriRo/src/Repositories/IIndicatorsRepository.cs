/*
 * Looks up indicators for one culture id, or one by id.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface IIndicatorsRepository
    {
        List<Benutzerindikation> GetAll(int cultureId);

        Benutzerindikation GetById(int id);
    }
}
