/*
 * Reads and writes Buchung rows in the SQLite table Buchungen through Mono.Data.Sqlite commands.
 * Each method passes a callback to CreateConnection from SQLiteRepositoryBase, sets the command
 * text and parameters there, and collects its result in a local variable that is returned after
 * the call. Save first copies the given entities into the instance field _bookings and then writes
 * them one statement per booking, marking each as imported. The four read methods share the same
 * eleven-column SELECT list and map each row by column position into a new Buchung. They differ
 * only in their join or filter.
 */
namespace GalriRo.Repositories
{
    using System;
    using System.Collections.Generic;
    using GalriRo.DataStructures;
    using Mono.Data.Sqlite;

    /// <summary>
    /// Implementierung des BuchungsRepositories für die Verwendung einer SQLite-Datenbank
    /// </summary>
    internal class SQLiteBookingsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>, IBookingsRepository
    {
        /// <summary>
        /// Speichert die übergebene Liste mit Buchungen
        /// </summary>
        /// <param name="list">Liste von Buchungen</param>
        public void Save(IList<IBaseEntity> list)
        {
            // _bookings is instance state that the callback below reads, and it still holds the
            // last saved list after Save returns.
            this._bookings.Clear();
            // The foreach casts each entry to Buchung. An entry of another type throws
            // InvalidCastException here, before the database is touched.
            foreach (Buchung item in list)
            {
                // The instance-level list was cleared above, so only this call's bookings are
                // written.
                this._bookings.Add(item);
            }

            // An empty list still calls CreateConnection, but the loop inside runs zero times and
            // no row is changed.
            this.CreateConnection(
                (command) =>
                {
                    // INSERT OR REPLACE keys on BuchungId. Writing a booking again therefore
                    // overwrites the existing row instead of adding a duplicate.
                    command.CommandText =
                        "INSERT OR REPLACE INTO " +
                        "                        Buchungen (" +
                        "                            BuchungId, " +
                        "                            Flaeche," +
                        "                            Datum," +
                        "                            IstBodenmassnahme, " +
                        "                            IstDuengung, " +
                        "                            IstPflanzenschutz, " +
                        "                            IstErnte, " +
                        "                            Zeitstempel, " +
                        "                            KulturartId, " +
                        "                            ErnteJahr, " +
                        "                            IstImportiert" +
                        "                            )" +
                        "                        values (" +
                        "                            @BuchungId," +
                        "                            @Flaeche," +
                        "                            @Datum," +
                        "                            @IstBodenmassnahme, " +
                        "                            @IstDuengung, " +
                        "                            @IstPflanzenschutz, " +
                        "                            @IstErnte, " +
                        "                            @Zeitstempel, " +
                        "                            @KulturartId, " +
                        "                            @ErnteJahr, " +
                        "                            @IstImportiert" +
                        "                        )";

                    // One command object is reused for every booking, with the same SQL text and
                    // fresh parameter values each time, in list order.
                    foreach (Buchung booking in this._bookings)
                    {
                        // The previous booking's parameters are cleared before they are added anew.
                        command.Parameters.Clear();
                        // booking.Id is bound to BuchungId, so the Id decides which stored row a
                        // booking replaces.
                        command.Parameters.Add("@BuchungId", System.Data.DbType.Int32).Value = booking.Id;
                        command.Parameters.Add("@Flaeche", System.Data.DbType.Decimal).Value = booking.Flaeche;
                        command.Parameters.Add("@Datum", System.Data.DbType.Date).Value = booking.Datum;
                        command.Parameters.Add("@IstBodenmassnahme", System.Data.DbType.Boolean).Value = booking.IstBodenmassnahme;
                        command.Parameters.Add("@IstDuengung", System.Data.DbType.Boolean).Value = booking.IstDuengung;
                        command.Parameters.Add("@IstPflanzenschutz", System.Data.DbType.Boolean).Value = booking.IstPflanzenschutz;
                        command.Parameters.Add("@IstErnte", System.Data.DbType.Boolean).Value = booking.IstErnte;
                        command.Parameters.Add("@Zeitstempel", System.Data.DbType.DateTime).Value = booking.Zeitstempel;
                        command.Parameters.Add("@KulturartId", System.Data.DbType.Int32).Value = booking.KulturartId;
                        command.Parameters.Add("@ErnteJahr", System.Data.DbType.Int32).Value = booking.ErnteJahr;
                        // IstImportiert is written as true for every booking, whatever the
                        // Buchung's own IstImportiert holds. Rows saved here therefore never match
                        // the IstImportiert = 0 filter of GetAllCreatedOnMobileDevice.
                        command.Parameters.Add("@IstImportiert", System.Data.DbType.Boolean).Value = true;

                        // Each booking is a separate execution. If one throws, the bookings before
                        // it in the list have already been executed and the later ones are not
                        // attempted.
                        command.ExecuteNonQuery();
                    }
                });
        }

        /// <summary>
        /// Holt alle Buchungen aus dem Speicher
        /// </summary>
        /// <returns>Liste aller Buchungen</returns>
        public List<Buchung> GetAll()
        {
            // The list starts empty, so an empty table gives an empty list rather than null.
            List<Buchung> bookings = new List<Buchung>();

            this.CreateConnection(
                (command) =>
                {
                    // Hole alle Buchungen
                    command.CommandText = @"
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
                    ";

                    // Columns are read by position, so the getter indexes must follow this SELECT
                    // list. IstErnte is column 9 and IstImportiert column 10 here, unlike their
                    // places in the INSERT column list of Save.
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A new Buchung is built for every row read. Without ORDER BY, the
                            // order of the list is whatever order SQLite returns.
                            Buchung booking = new Buchung()
                            {
                                Id = reader.GetInt32(0),
                                Flaeche = reader.GetFloat(1),
                                Datum = reader.GetDateTime(2),
                                IstBodenmassnahme = reader.GetBoolean(3),
                                IstDuengung = reader.GetBoolean(4),
                                IstPflanzenschutz = reader.GetBoolean(5),
                                Zeitstempel = reader.GetDateTime(6),
                                KulturartId = reader.GetInt32(7),
                                ErnteJahr = reader.GetInt32(8),
                                IstErnte = reader.GetBoolean(9),
                                IstImportiert = reader.GetBoolean(10)
                            };
                            bookings.Add(booking);
                        }
                    }
                });

            // The list was filled inside the callback and is returned as it stands when
            // CreateConnection returns.
            return bookings;
        }

        /// <summary>
        /// Hole alle Buchungen aus der Datenbank die eine bestimmte SatzId enthalten
        /// </summary>
        /// <param name="setId">Id des Satzes</param>
        /// <returns>Liste von Buchungen auf denen der Satz gebucht wurde</returns>
        public List<Buchung> GetAllBySetId(int setId)
        {
            // An empty list is returned when no booking is linked to the given set.
            List<Buchung> bookings = new List<Buchung>();

            this.CreateConnection(
                (command) =>
                {
                    // The join goes through the link table BuchungSaetze. A booking that appears
                    // in several link rows for the same SatzId is returned once per link row.
                    command.CommandText = @"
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

                    // The set id is bound as a typed parameter instead of being built into the SQL
                    // text.
                    command.Parameters.Add("@setId", System.Data.DbType.Int32);
                    command.Parameters["@setId"].Value = setId;

                    // The same positional mapping as in GetAll applies, so the column indexes must
                    // stay in step with this SELECT list.
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Buchung booking = new Buchung()
                            {
                                Id = reader.GetInt32(0),
                                Flaeche = reader.GetFloat(1),
                                Datum = reader.GetDateTime(2),
                                IstBodenmassnahme = reader.GetBoolean(3),
                                IstDuengung = reader.GetBoolean(4),
                                IstPflanzenschutz = reader.GetBoolean(5),
                                Zeitstempel = reader.GetDateTime(6),
                                KulturartId = reader.GetInt32(7),
                                ErnteJahr = reader.GetInt32(8),
                                IstErnte = reader.GetBoolean(9),
                                IstImportiert = reader.GetBoolean(10)
                            };
                            bookings.Add(booking);
                        }
                    }
                });

            return bookings;
        }

        /// <summary>
        /// Holt eine Buchung mit einer bestimmten Id
        /// </summary>
        /// <param name="bookingId">Id der zu holenden Buchung</param>
        /// <returns>Die Buchung oder null</returns>
        public Buchung GetById(int bookingId)
        {
            // booking stays null when no row has the given id, which gives the documented null
            // result.
            Buchung booking = null;

            this.CreateConnection(
                (command) =>
                {
                    command.CommandText = @"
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
                    WHERE
                        [Buchungen].[BuchungId] = @bookingId";

                    // The id is passed as an Int32 parameter and compared with BuchungId in the
                    // WHERE clause.
                    command.Parameters.Add("@bookingId", System.Data.DbType.Int32);
                    command.Parameters["@bookingId"].Value = bookingId;

                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        // The loop assigns booking for every row read, so if more than one row
                        // matched, the last one read would be returned.
                        while (reader.Read())
                        {
                            booking = new Buchung()
                            {
                                Id = reader.GetInt32(0),
                                Flaeche = reader.GetFloat(1),
                                Datum = reader.GetDateTime(2),
                                IstBodenmassnahme = reader.GetBoolean(3),
                                IstDuengung = reader.GetBoolean(4),
                                IstPflanzenschutz = reader.GetBoolean(5),
                                Zeitstempel = reader.GetDateTime(6),
                                KulturartId = reader.GetInt32(7),
                                ErnteJahr = reader.GetInt32(8),
                                IstErnte = reader.GetBoolean(9),
                                IstImportiert = reader.GetBoolean(10)
                            };
                        }
                    }
                });

            return booking;
        }

        /// <summary>
        /// Liste der Buchungen holen die noch nicht im Internet gespeichert wurden
        /// </summary>
        /// <returns>Liste von Buchungen</returns>
        public List<Buchung> GetAllCreatedOnMobileDevice()
        {
            // Starts empty, so an empty list is returned when every stored booking is marked as
            // imported.
            List<Buchung> bookings = new List<Buchung>();

            this.CreateConnection(
                (command) =>
                {
                    // Only rows stored with IstImportiert = 0 qualify. Because Save always writes
                    // true, bookings stored through Save never appear in this result.
                    command.CommandText = @"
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
                    WHERE
                        [Buchungen].[IstImportiert] = 0
                    ";

                    // The mapping matches GetAll, so IstImportiert is false for each booking
                    // returned here.
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Buchung booking = new Buchung()
                            {
                                Id = reader.GetInt32(0),
                                Flaeche = reader.GetFloat(1),
                                Datum = reader.GetDateTime(2),
                                IstBodenmassnahme = reader.GetBoolean(3),
                                IstDuengung = reader.GetBoolean(4),
                                IstPflanzenschutz = reader.GetBoolean(5),
                                Zeitstempel = reader.GetDateTime(6),
                                KulturartId = reader.GetInt32(7),
                                ErnteJahr = reader.GetInt32(8),
                                IstErnte = reader.GetBoolean(9),
                                IstImportiert = reader.GetBoolean(10)
                            };
                            bookings.Add(booking);
                        }
                    }
                });

            return bookings;
        }

        /// <summary>
        /// Die aktuell vorhandenen Buchungen
        /// </summary>
        private IList<Buchung> _bookings = new List<Buchung>();
    }
}
