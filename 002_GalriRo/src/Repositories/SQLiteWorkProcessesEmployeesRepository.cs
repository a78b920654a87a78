/*
 * Writes the links between work processes and employees, with their HoursPerHa value, to the
 * ArbeitsverfahrenMitarbeiter table. Save casts each element into the field, then empties the
 * table and inserts one row per entry with a single reused command. The table therefore ends up
 * holding only the entries just given.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;

namespace GalriRo.Repositories
{
    internal class SQLiteWorkProcessesEmployeesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>
    {
        /// <summary>
        /// Kept as a field; each Save clears it first, so entities from earlier Save calls are not
        /// written again.
        /// </summary>
        private IList<WorkProcessEmployee> _workProcessesEmployees = new List<WorkProcessEmployee>();

        public void Save(IList<IBaseEntity> list)
        {
            _workProcessesEmployees.Clear();
            // An element of another type throws InvalidCastException here, before the DELETE runs.
            foreach (var baseEntity in list)
                _workProcessesEmployees.Add((WorkProcessEmployee)baseEntity);

            CreateConnection(command =>
            {
                command.CommandText = "DELETE FROM ArbeitsverfahrenMitarbeiter";
                command.ExecuteNonQuery();

                // With OR REPLACE, two entries that collide on a unique key of the table leave
                // only the later one, and the insert does not fail.
                command.CommandText = "Insert or Replace into ArbeitsverfahrenMitarbeiter (ArbeitsverfahrenId, MitarbeiterId, StundenProHa) values (@ArbeitsverfahrenId, @MitarbeiterId, @StundenProHa)";
                command.Parameters.Add("@ArbeitsverfahrenId", DbType.Int32);
                command.Parameters.Add("@MitarbeiterId", DbType.Int32);
                command.Parameters.Add("@StundenProHa", DbType.Double);

                // Each pass sets all three parameter values before executing, so nothing from the
                // previous entry remains.
                foreach (var workProcessEmployee in _workProcessesEmployees)
                {
                    command.Parameters["@ArbeitsverfahrenId"].Value = workProcessEmployee.WorkProcessId;
                    command.Parameters["@MitarbeiterId"].Value = workProcessEmployee.EmployeeId;
                    command.Parameters["@StundenProHa"].Value = workProcessEmployee.HoursPerHa;

                    command.ExecuteNonQuery();
                }
            });
        }
    }
}
