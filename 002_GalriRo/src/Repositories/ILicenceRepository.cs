/*
 * Reads and stores the licence as a single string.
 */
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface ILicenceRepository
    {
        string Get();

        void Save(string licence);
    }
}
