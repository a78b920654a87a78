/*
 * Writes the fertilizer amounts per work process to the ArbeitsverfahrenDuengemittel table. Save
 * first casts every element into the field list, then deletes all existing rows. It then runs one
 * parameterised insert per entry, so after the call the table reflects only this list.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    internal class SQLiteWorkProcessesFertilizersRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>
    {
        /// <summary>
        /// Kept as a field; each Save clears it first, so entities from earlier Save calls are not
        /// written again.
        /// </summary>
        private IList<WorkProcessFertilizer> _workProcessesFertilizers = new List<WorkProcessFertilizer>();
        
        public void Save(IList<IBaseEntity> list)
        {
            _workProcessesFertilizers.Clear();
            // The cast runs before any SQL, so a wrong element type throws InvalidCastException
            // without this call changing the table.
            foreach (var baseEntity in list)
                _workProcessesFertilizers.Add((WorkProcessFertilizer)baseEntity);

            CreateConnection(command =>
            {
                command.CommandText = "DELETE FROM ArbeitsverfahrenDuengemittel";
                command.ExecuteNonQuery();

                // OR REPLACE lets a later entry overwrite an earlier one that clashes on a unique
                // key, rather than stopping the insert loop.
                command.CommandText = "Insert or Replace into ArbeitsverfahrenDuengemittel (ArbeitsverfahrenId, DuengemittelId, MengeProHa) values (@ArbeitsverfahrenId, @DuengemittelId, @MengeProHa)";
                command.Parameters.Add("@ArbeitsverfahrenId", DbType.Int32);
                command.Parameters.Add("@DuengemittelId", DbType.Int32);
                command.Parameters.Add("@MengeProHa", DbType.Double);

                // All three parameters are reassigned on every pass, so values never leak from one
                // entry into the next.
                foreach (var workProcessFertilizer in _workProcessesFertilizers)
                {
                    command.Parameters["@ArbeitsverfahrenId"].Value = workProcessFertilizer.WorkProcessId;
                    command.Parameters["@DuengemittelId"].Value = workProcessFertilizer.FertilizerId;
                    command.Parameters["@MengeProHa"].Value = workProcessFertilizer.AmountPerHa;

                    command.ExecuteNonQuery();
                }
            });
        }
    }
}
