/*
 * Writes the working width and depth of each work process's ground action to the
 * ArbeitsverfahrenBodenmassnahmen table. Save casts the incoming list into the field, empties the
 * table, and inserts one row per entry by reusing one command whose three parameters are
 * reassigned each time. An empty list therefore leaves the table empty.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    internal class SQLiteWorkProcessesGroundActionsRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>
    {
        /// <summary>
        /// Kept as a field; each Save clears it first, so entities from earlier Save calls are not
        /// written again.
        /// </summary>
        private IList<WorkProcessGroundAction> _workProcessesGroundActions = new List<WorkProcessGroundAction>();

        public void Save(IList<IBaseEntity> list)
        {
            _workProcessesGroundActions.Clear();
            // A non-matching element throws InvalidCastException here, before the lambda and its
            // DELETE run.
            foreach (var baseEntity in list)
                _workProcessesGroundActions.Add((WorkProcessGroundAction)baseEntity);

            CreateConnection(command =>
            {
                command.CommandText = "DELETE FROM ArbeitsverfahrenBodenmassnahmen";
                command.ExecuteNonQuery();

                // If two entries collide on a unique key of the table, OR REPLACE keeps the later
                // one instead of failing.
                command.CommandText = "Insert or Replace into ArbeitsverfahrenBodenmassnahmen (ArbeitsverfahrenId, Arbeitsbreite, Arbeitstiefe) values (@ArbeitsverfahrenId, @Arbeitsbreite, @Arbeitstiefe)";
                command.Parameters.Add("@ArbeitsverfahrenId", DbType.Int32);
                command.Parameters.Add("@Arbeitsbreite", DbType.Double);
                command.Parameters.Add("@Arbeitstiefe", DbType.Double);

                foreach (var workProcessGroundAction in _workProcessesGroundActions)
                {
                    command.Parameters["@ArbeitsverfahrenId"].Value = workProcessGroundAction.WorkProcessId;
                    command.Parameters["@Arbeitsbreite"].Value = workProcessGroundAction.GroundActionWidth;
                    // GroundActionWidth and GroundActionDepth fill the Arbeitsbreite and
                    // Arbeitstiefe columns, both bound as DbType.Double.
                    command.Parameters["@Arbeitstiefe"].Value = workProcessGroundAction.GroundActionDepth;

                    command.ExecuteNonQuery();
                }
            });
        }
    }
}
