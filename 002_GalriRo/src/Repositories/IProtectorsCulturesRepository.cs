/*
 * Maps a culture id to the ids of protectors linked to it.
 */
using System.Collections.Generic;

namespace GalriRo.Repositories
{
    public interface IProtectorsCulturesRepository
    {
        IList<long> GetProtectorsIdsByCultureId(long cultureId);
    }
}
