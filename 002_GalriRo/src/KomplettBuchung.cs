/*
 * Two containers that group related records. KomplettBuchung holds one Buchung, with KulturartId
 * starting at -1, and its related entries. KomplettPflanzung holds one Satz with its staff and
 * machines. Every field starts as a new object or an empty list, so entries can be added at once.
 */
using System.Collections.Generic;
using GalriRo.DataStructures;

namespace GalriRo
{
	public class KomplettBuchung : BaseEntity
	{
		public Buchung Buchung = new Buchung(){KulturartId = -1};
		public List<BuchungMitarbeiter> BuchungMitarbeiter = new List<BuchungMitarbeiter> ();
		public List<BuchungDuengemittel> BuchungDuengemittel = new List<BuchungDuengemittel> ();
		public BuchungErnte BuchungErnte = new BuchungErnte();
		public BuchungBodenmassnahme BuchungBodenmassnahme = new BuchungBodenmassnahme();
		public List<BuchungBenutzerindikation> BuchungBenutzerindikationen = new List<BuchungBenutzerindikation> ();
		public List<BuchungMaschine> BuchungMaschinen = new List<BuchungMaschine> ();
		public List<BuchungSatz> BuchungSaetze = new List<BuchungSatz>();
		public List<BuchungPflanzenschutzmittel> BuchungPflanzenschutzmittel = new List<BuchungPflanzenschutzmittel> ();
	}

	public class KomplettPflanzung
	{
		public Satz Satz = new Satz ();
		public List<PflanzungMitarbeiter> PflanzungMitarbeiter = new List<PflanzungMitarbeiter> ();
		public List<PflanzungMaschine> PflanzungMaschinen = new List<PflanzungMaschine> ();

		public KomplettPflanzung ()
		{
		}

		public KomplettPflanzung (Satz satz)
		{
			// Replaces the default Satz, so a null argument leaves Satz null.
			Satz = satz;
		}
	}
}
