/*
 * Loads, saves and deletes a KomplettPflanzung as a whole, loading and deleting by satzId.
 */
namespace GalriRo.Repositories
{
    public interface IKomplettPflanzungenRepository
    {
        KomplettPflanzung KomplettPflanzungHolen(int satzId);

        void KomplettPflanzungSpeichern(KomplettPflanzung pflanzung);

        void KomplettPflanzungLoeschen(int satzId);
    }
}
