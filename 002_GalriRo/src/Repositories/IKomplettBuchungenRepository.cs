/*
 * Loads, saves and deletes a KomplettBuchung as a whole, loading and deleting by booking id.
 */
namespace GalriRo.Repositories
{
    public interface IKomplettBuchungenRepository
    {
        KomplettBuchung KomplettBuchungHolen(int buchungId);

        void KomplettBuchungSpeichern(KomplettBuchung komplettBuchung);

        void KomplettBuchungLoeschen(int buchungId);
    }
}
