/*
 * Stores bookings by insert-or-replace and reads them whole, by id, by linked set or by their
 * import flag. Each read assigns its result to a captured local inside the base class's connection
 * callback, so the initial empty list or new instance comes back only if the callback never runs.
 */
using GalriRo.DataStructures;
using System;
using SQLite.Net;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalriRo.Repositories
{
    class SQLitePCLBuchungenRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IBookingsRepository
    {
        public void Save(IList<IBaseEntity> list)
        {
            List<Buchung> buchungen = new List<Buchung>();

            foreach (IBaseEntity entity in list)
            {
                buchungen.Add((Buchung)entity);
            }

            this.VerbindungHerstellen(verbindung =>
            {
                // Rows sharing a primary key with a given booking are replaced and the others are
                // inserted. No stored booking is deleted, so an empty list changes nothing.
                verbindung.InsertOrReplaceAll(buchungen);
            });
        }

        public List<Buchung> GetAll()
        {
            List<Buchung> buchungen = new List<Buchung>();

            this.VerbindungHerstellen(verbindung =>
            {
                buchungen = verbindung.Table<Buchung>().ToList();
            });            

            return buchungen;
        }

        public List<Buchung> GetAllBySetId(int satzId)
        {
            List<Buchung> buchungen = new List<Buchung>();

            this.VerbindungHerstellen(verbindung =>
            {
                // The join with BuchungSaetze yields a booking once per link row carrying the
                // given set id, so a booking linked to that set by two rows appears twice. The
                // selected columns fill the matching Buchung properties by name.
                var query = @"
                    SELECT 
                        [Buchungen].[BuchungId], 
                        [Buchungen].[Flaeche], 
                        [Buchungen].[Datum], 
                        [Buchungen].[IstBodenmassnahme], 
                        [Buchungen].[IstDuengung], 
                        [Buchungen].[IstPflanzenschutz], 
                        [Buchungen].[Zeitstempel], 
                        [Buchungen].[KulturartId], 
                        [Buchungen].[ErnteJahr], 
                        [Buchungen].[IstErnte],
                        [Buchungen].[IstImportiert]
                    FROM 
                        [Buchungen] 
                    JOIN 
                        [BuchungSaetze] 
                    ON 
                        [Buchungen].[BuchungId] = [BuchungSaetze].[BuchungId]
                    WHERE
                        [BuchungSaetze].[SatzId] = @setId";

                // satzId is passed as the only argument and fills the one parameter, @setId.
                buchungen = verbindung.Query<Buchung>(query, satzId);
            });

            return buchungen;
        }

        public Buchung GetById(int bookingId)
        {
            Buchung buchung = new Buchung();

            this.VerbindungHerstellen(verbindung =>
            {
                buchung = verbindung.Get<Buchung>(b => b.Id.Equals(bookingId));
            });

            return buchung;
        }

        public List<Buchung> GetAllCreatedOnMobileDevice()
        {
            List<Buchung> buchungen = new List<Buchung>();

            this.VerbindungHerstellen(verbindung =>
            {
                // Only bookings whose IstImportiert flag is false are returned.
                buchungen = verbindung.Table<Buchung>().Where(b => !b.IstImportiert).ToList();
            });

            return buchungen;
        }
    }
}
