/*
 * Writes the machine hours per work process to the ArbeitsverfahrenMaschinen table. Save casts
 * every element into the field list, deletes all existing rows, and then inserts one row per entry
 * with a single reused command. The table thus ends up matching the list given to this call.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    internal class SQLiteWorkProcessesMachinesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>
    {
        /// <summary>
        /// Kept as a field; each Save clears it first, so entities from earlier Save calls are not
        /// written again.
        /// </summary>
        private IList<WorkProcessMachine> _workProcessesMachines = new List<WorkProcessMachine>();

        public void Save(IList<IBaseEntity> list)
        {
            _workProcessesMachines.Clear();
            // An element of another type throws InvalidCastException before any database work
            // starts.
            foreach (var baseEntity in list)
                _workProcessesMachines.Add((WorkProcessMachine)baseEntity);

            CreateConnection(command =>
            {
                command.CommandText = "DELETE FROM ArbeitsverfahrenMaschinen";
                command.ExecuteNonQuery();

                // The column list puts MaschineId first; the parameters are bound by name, so this
                // order does not have to match the order of the assignments below.
                command.CommandText = "Insert or Replace into ArbeitsverfahrenMaschinen (MaschineId, ArbeitsverfahrenId, StundenProHa) values (@MaschineId, @ArbeitsverfahrenId, @StundenProHa)";
                command.Parameters.Add("@MaschineId", DbType.Int32);
                command.Parameters.Add("@ArbeitsverfahrenId", DbType.Int32);
                command.Parameters.Add("@StundenProHa", DbType.Double);

                // Each pass overwrites all three values, so an entry never inherits a value from
                // the one before.
                foreach (var workProcessMachine in _workProcessesMachines)
                {
                    command.Parameters["@MaschineId"].Value = workProcessMachine.MachineId;
                    command.Parameters["@ArbeitsverfahrenId"].Value = workProcessMachine.WorkProcessId;
                    command.Parameters["@StundenProHa"].Value = workProcessMachine.HoursPerHa;
                    command.ExecuteNonQuery();
                }
            });
        }
    }
}
