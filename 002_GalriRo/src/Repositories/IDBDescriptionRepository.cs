/*
 * Reads the stored database version and writes it by insert or update.
 */
namespace GalriRo.Repositories
{
    interface IDBDescriptionRepository
    {
        string GetVersion();

        void UpdateVersion(string version);

        void InsertVersion(string version);
    }
}
