/*
 * Stores and reads back a single Settings object.
 */
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    interface ISettingsRepository
    {
        void Save(Settings settings);

        Settings Get();
    }
}
