using GalriRo.DataStructures;
using SQLite.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalriRo.Repositories
{
    /// <summary>
    /// Repositoryklasse zur Verwaltung von Mitarbeiter-Objekten in einer SQLCipher-DB mit SQLite.NET-PCL.
    /// </summary>
    class SQLitePCLMitarbeiterRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IEmployeesRepository
    {
        #region Interface-Implementierung

        /// <summary>
        /// Speichert alle als Parameter übergebenen Mitarbeiter-Objekte in die Datenbank.
        /// </summary>
        /// <param name="list"></param>
        public void Save(IList<IBaseEntity> list)
        {
            // Every entry must be a Mitarbeiter; the cast throws InvalidCastException before the
            // database is touched, so a bad list leaves the stored staff unchanged.
            List<Mitarbeiter> mitarbeiter = new List<Mitarbeiter>();

            foreach (IBaseEntity item in list) mitarbeiter.Add((Mitarbeiter)item);
            
            VerbindungHerstellen(verbindung => verbindung.RunInTransaction(() =>
            {
                // Save replaces the whole table rather than merging, so staff missing from the
                // list are gone afterwards; an empty list clears the table.
                verbindung.DeleteAll<Mitarbeiter>();
                // The delete and the inserts run in one transaction, so a failed insert keeps the
                // stored staff.
                verbindung.InsertAll(mitarbeiter, true);
            }));
        }

        /// <summary>
        /// Holt alle in der Datenbank vorhandenen Mitarbeiter-Objekte aus der DB und liefert diese als typisierte Liste zurück.
        /// </summary>
        /// <returns></returns>
        public List<Mitarbeiter> GetAll()
        {
            // Starts as an empty list so callers get an empty list, not null, if the callback
            // assigns nothing.
            List<Mitarbeiter> mitarbeiter = new List<Mitarbeiter>();

            VerbindungHerstellen(verbindung =>
            {
                mitarbeiter = verbindung.Table<Mitarbeiter>().ToList();
            });

            return mitarbeiter;
        }

        /// <summary>
        /// Liefert alle einer bestimmten Buchung zugeordneten Mitarbeiter anhand ihrer BuchungsId. 
        /// </summary>
        /// <param name="bookingId"></param>
        /// <returns></returns>
        public List<Mitarbeiter> GetAllByBookingId(int bookingId)
        {
            List<Mitarbeiter> mitarbeiter = new List<Mitarbeiter>();

            VerbindungHerstellen(verbindung =>
            {
                string query = @"
                    SELECT 
                        [Mitarbeiter].[MitarbeiterId], 
                        [Mitarbeiter].[Nummer],
                        [Mitarbeiter].[Vorname], 
                        [Mitarbeiter].[Nachname] 
                    FROM 
                        [BuchungMitarbeiter]
                    JOIN 
                        [Mitarbeiter]
                    ON 
                        [BuchungMitarbeiter].[MitarbeiterId] = [Mitarbeiter].[MitarbeiterId]
                    WHERE 
                        [BuchungMitarbeiter].[BuchungId] = @bookingId;";

                // The booking id is bound as a positional argument to the single @bookingId
                // placeholder. Staff linked twice to the same booking appear twice.
                mitarbeiter = verbindung.Query<Mitarbeiter>(query, bookingId).ToList();
            });

            return mitarbeiter;
        }

        /// <summary>
        /// Holt den in der Datenbank gespeicherten Mitarbeiter anhand seiner Mitarbeiter-Id und gibt diesen als Mitarbeiter-Objekt zurück.
        /// </summary>
        /// <param name="id">Id des gesuchten Mitarbeiters</param>
        /// <returns></returns>
        public Mitarbeiter GetById(int id)
        {
            Mitarbeiter mitarbeiter = new Mitarbeiter();

            VerbindungHerstellen(verbindung =>
            {
                // Get throws when no row matches, so an unknown id raises an exception instead of
                // returning the new Mitarbeiter created above.
                mitarbeiter = verbindung.Get<Mitarbeiter>(m => m.Id.Equals(id));
            });

            return mitarbeiter;
        }

        #endregion
    }
}
