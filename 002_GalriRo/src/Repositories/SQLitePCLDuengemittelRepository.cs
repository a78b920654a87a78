namespace GalriRo.Repositories
{
    using System.Collections.Generic;
    using System.Linq;
    using GalriRo.DataStructures;
    using SQLite.Net;

    /// <summary>
    /// Implementierung des Repositories zum Speichern von Düngemitteln mittels der SQLitePCL-Datenbank
    /// </summary>
    internal class SQLitePCLDuengemittelRepository : SQLitePCLRepositoryBase, IRepository<IBaseEntity>, IFertilizersRepository
    {
        /// <summary>
        /// Alle in der Datenbank gespeicherten Düngemittel holen
        /// </summary>
        /// <returns>Liste der Düngemittel</returns>
        public List<Duengemittel> GetAll()
        {
            // SQLite.Net maps the table to Duengemittel; the result is empty, never null, when the
            // table has no rows.
            List<Duengemittel> fertilizers = new List<Duengemittel>();

            this.VerbindungHerstellen(
                (SQLiteConnection connection) =>
                {
                    fertilizers = connection.Table<Duengemittel>().ToList();
                });

            return fertilizers;
        }

        /// <summary>
        /// Holt alle Düngemittel die zu einer Buchung zugeordnet sind
        /// </summary>
        /// <param name="bookingId">Buchungs-Id</param>
        /// <returns>Liste von Düngemittel</returns>
        public List<Duengemittel> GetAllByBookingId(int bookingId)
        {
            List<Duengemittel> fertilizers = new List<Duengemittel>();

            this.VerbindungHerstellen(
                (connection) =>
                {
                    // The Ids are collected first so the second query can filter by them. When a
                    // booking has no fertilizer links, the list is empty and the result is empty
                    // too.
                    List<int> dmIds = connection.Table<BuchungDuengemittel>().Where(bf => bf.BuchungId == bookingId).Select(bf => bf.DuengemittelId).ToList();
                    // Each fertilizer appears once even if several link rows point to it, because
                    // the filter only tests membership.
                    fertilizers = connection.Table<Duengemittel>().Where(d => dmIds.Contains(d.Id)).ToList();
                });

            return fertilizers;
        }

        /// <summary>
        /// Holt ein Düngemittel mit einer bestimmten Id
        /// </summary>
        /// <param name="fertilizerId">Id des zu holenden Düngemittels</param>
        /// <returns>Das Düngemittel oder null</returns>
        public Duengemittel GetById(int fertilizerId)
        {
            // The new instance is overwritten by FirstOrDefault, so null is returned when no
            // fertilizer has this Id.
            Duengemittel fertilizer = new Duengemittel();
            this.VerbindungHerstellen(
                (connection) =>
                {
                    fertilizer = connection.Table<Duengemittel>().Where(d => d.Id.Equals(fertilizerId)).FirstOrDefault();
                });

            return fertilizer;
        }

        /// <summary>
        /// Speichert die übergebene Liste
        /// </summary>
        /// <param name="list">Liste von Düngemittel</param>
        public void Save(IList<IBaseEntity> list)
        {
            // Each entry is cast to Duengemittel; any other entity type throws before the database
            // is touched.
            List<Duengemittel> fertilizers = new List<Duengemittel>();
            foreach (IBaseEntity item in list)
            {
                fertilizers.Add((Duengemittel)item);
            }

            this.VerbindungHerstellen(
                (connection) =>
                {
                    // Deleting before inserting replaces the entire table with the given list; an
                    // empty list leaves no fertilizers stored.
                    connection.DeleteAll<Duengemittel>();
                    connection.InsertAll(fertilizers);
                });
        }
    }
}
