using System;
using System.Linq;
using System.Linq.Expressions;
using GalriRo.DataStructures;
using SQLite.Net;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Reads, deletes and writes a whole booking with all its dependent rows, each keyed by
    /// BuchungId.
    /// </summary>
    class SQLitePCLKomplettBuchungenRepository : SQLitePCLRepositoryBase, IKomplettBuchungenRepository
    {
        public KomplettBuchung KomplettBuchungHolen(int buchungId)
        {
            KomplettBuchung komplettBuchung = new KomplettBuchung();

            try
            {
                // Every child list comes back empty and not null if the query succeeds; a failed
                // Get, such as for a missing booking, goes on to the caller.
                VerbindungHerstellen(verbindung =>
                {
                    komplettBuchung.Buchung = verbindung.Get<Buchung>(b => b.Id.Equals(buchungId));
                    komplettBuchung.BuchungDuengemittel = verbindung.Table<BuchungDuengemittel>().Where(bd => bd.BuchungId.Equals(buchungId)).ToList();
                    // A booking without a harvest or soil-work row gets an empty one.
                    komplettBuchung.BuchungErnte = verbindung.Table<BuchungErnte>().Where(be => be.BuchungId.Equals(buchungId)).FirstOrDefault() ?? new BuchungErnte();
                    komplettBuchung.BuchungBodenmassnahme = verbindung.Table<BuchungBodenmassnahme>().Where(bb => bb.BuchungId.Equals(buchungId)).FirstOrDefault() ?? new BuchungBodenmassnahme();
                    komplettBuchung.BuchungMaschinen = verbindung.Table<BuchungMaschine>().Where(bm => bm.BuchungId.Equals(buchungId)).ToList();
                    komplettBuchung.BuchungMitarbeiter = verbindung.Table<BuchungMitarbeiter>().Where(bm => bm.BuchungId.Equals(buchungId)).ToList();
                    komplettBuchung.BuchungSaetze = verbindung.Table<BuchungSatz>().Where(bs => bs.BuchungId.Equals(buchungId)).ToList();
                    komplettBuchung.BuchungPflanzenschutzmittel = verbindung.Table<BuchungPflanzenschutzmittel>().Where(bp => bp.BuchungId.Equals(buchungId)).ToList();
                    komplettBuchung.BuchungBenutzerindikationen = verbindung.Table<BuchungBenutzerindikation>().Where(bb => bb.BuchungId.Equals(buchungId)).ToList();
                });
            }
            catch (Exception)
            {
                throw;
            }

            return komplettBuchung;
        }   

        /// <summary>
        /// Removes the booking and every dependent table by BuchungId; a table left out here would
        /// keep orphan rows that a new booking with the same id would pick up.
        /// </summary>
        public void KomplettBuchungLoeschen(int buchungId)
        {
            VerbindungHerstellen(verbindung =>
            {
                verbindung.Query<Buchung>("delete from [Buchungen] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungMaschine>("delete from [BuchungMaschinen] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungMitarbeiter>("delete from [BuchungMitarbeiter] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungBodenmassnahme>("delete from [BuchungBodenmassnahmen] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungDuengemittel>("delete from [BuchungDuengemittel] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungPflanzenschutzmittel>("delete from [BuchungPflanzenschutzmittel] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungErnte>("delete from [BuchungErnten] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungBenutzerindikation>("delete from [BuchungBenutzerindikationen] where BuchungId = ?", buchungId);
                verbindung.Query<BuchungSatz>("delete from [BuchungSaetze] where BuchungId = ?", buchungId);
            });
        }

        /// <summary>
        /// Stores a booking under a fresh negative id so that local records never collide with
        /// positive ids that come from elsewhere. A failed save goes on to the caller.
        /// </summary>
        public void KomplettBuchungSpeichern(KomplettBuchung komplettBuchung)
        {
            try
            {
                // One transaction: a failure takes back the whole save, the deletion of the old
                // booking included, so the stored booking stays as it was.
                VerbindungHerstellen(verbindung => verbindung.RunInTransaction(() =>
                {
                    // Buchung inkl. Folge-Buchungsdaten vor dem Import löschen, falls eine Buchung schon im Tablet ist
                    if (komplettBuchung.Buchung.Id != 0)
                    {
                        // Runs before the new id is chosen, so the old rows are gone and their id
                        // is no longer counted in the minimum. It shares this connection's
                        // transaction.
                        KomplettBuchungLoeschen(komplettBuchung.Buchung.Id);
                    }
                    
                    // The new id is one below the current smallest id, or -1 when all ids are
                    // positive or the table is empty; for example with ids 5, -3 and -4 the minimum
                    // is -4 and the new booking gets -5.
                    int minBuchungId = verbindung.Table<Buchung>().Select(b => b.Id).DefaultIfEmpty(0).Min();

                    if (minBuchungId > 0)
                    {
                        minBuchungId = -1;
                    }
                    else
                    {
                        minBuchungId--;
                    }

                    // Overwrites any id the booking came with, so a re-saved booking always ends
                    // up under a new negative id.
                    komplettBuchung.Buchung.Id = minBuchungId;

                    //Buchung
                    verbindung.Insert(komplettBuchung.Buchung);

                    //BuchungDuengemittel
                    komplettBuchung.BuchungDuengemittel.ForEach(bd => bd.BuchungId = minBuchungId);
                    // Each child list is tagged with the new id before insertion; a null list or a
                    // null harvest or soil-work object throws, the transaction takes back the rows
                    // written so far and the catch below passes the error on.
                    verbindung.InsertAll(komplettBuchung.BuchungDuengemittel);

                    //BuchungMaschinen
                    komplettBuchung.BuchungMaschinen.ForEach(bm => bm.BuchungId = minBuchungId);
                    verbindung.InsertAll(komplettBuchung.BuchungMaschinen);

                    //BuchungMitarbeiter
                    komplettBuchung.BuchungMitarbeiter.ForEach(bm => bm.BuchungId = minBuchungId);
                    verbindung.InsertAll(komplettBuchung.BuchungMitarbeiter);

                    //BuchungErnten
                    komplettBuchung.BuchungErnte.BuchungId = minBuchungId;
                    verbindung.Insert(komplettBuchung.BuchungErnte);

                    //BuchungSaetze
                    komplettBuchung.BuchungSaetze.ForEach(bs => bs.BuchungId = minBuchungId);
                    verbindung.InsertAll(komplettBuchung.BuchungSaetze);

                    //BuchungPflanzenschutzmittel
                    komplettBuchung.BuchungPflanzenschutzmittel.ForEach(bp => bp.BuchungId = minBuchungId);
                    verbindung.InsertAll(komplettBuchung.BuchungPflanzenschutzmittel);

                    //BuchungBodenmassnahme
                    komplettBuchung.BuchungBodenmassnahme.BuchungId = minBuchungId;
                    verbindung.Insert(komplettBuchung.BuchungBodenmassnahme);

                    //BuchungBenutzerindikation
                    komplettBuchung.BuchungBenutzerindikationen.ForEach(bb => bb.BuchungId = minBuchungId);
                    verbindung.InsertAll(komplettBuchung.BuchungBenutzerindikationen);
                }));
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
