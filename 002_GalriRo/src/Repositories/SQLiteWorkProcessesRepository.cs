/*
 * Replaces the whole Arbeitsverfahren table with a given list of work processes. Save first casts
 * each entity into a field list. Then, inside one CreateConnection callback, it deletes every row
 * and runs one prepared insert per item, reusing the same parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using GalriRo.DataStructures;

namespace GalriRo.Repositories
{
    class SQLiteWorkProcessesRepository : SQLiteRepositoryBase, IRepository<IBaseEntity>
    {
        /// <summary>
        /// Holds the list from the latest Save call; each Save clears it first, so entries from
        /// earlier calls are dropped.
        /// </summary>
        private IList<WorkProcess> _workProcesses = new List<WorkProcess>();
        public void Save(IList<IBaseEntity> list)
        {
            _workProcesses.Clear();
            // Any entity that is not a WorkProcess makes this cast throw before CreateConnection
            // runs, leaving the table unchanged but this list partly filled.
            foreach (var entity in list)
                _workProcesses.Add((WorkProcess)entity);
            CreateConnection(command =>
            {
                // Deleting first makes the table hold exactly the saved list afterwards; with an
                // empty list the table ends up empty.
                command.CommandText = "DELETE FROM Arbeitsverfahren";
                command.ExecuteNonQuery();

                command.CommandText =
                    "Insert or Replace into Arbeitsverfahren (ArbeitsverfahrenId, Nummer, Bezeichnung, IstBodenmassnahme, IstPflanzenschutz, IstDuengung, IstBetriebsmittel, IstKronhoehen, IstNMinAnalyse, IstBodenanalyse, IstPflanzung) values (@ArbeitsverfahrenId, @Nummer, @Bezeichnung, @IstBodenmassnahme, @IstPflanzenschutz, @IstDuengung, @IstBetriebsmittel, @IstKronhoehen, @IstNMinAnalyse, @IstBodenanalyse, @IstPflanzung)";
                // Parameters are added once and only their values change per row, so one command
                // serves every insert.
                command.Parameters.Add("@ArbeitsverfahrenId", DbType.Int32);
                command.Parameters.Add("@Nummer", DbType.Int32);
                command.Parameters.Add("@Bezeichnung", DbType.String);
                command.Parameters.Add("@IstBodenmassnahme", DbType.Boolean);
                command.Parameters.Add("@IstPflanzenschutz", DbType.Boolean);
                command.Parameters.Add("@IstDuengung", DbType.Boolean);
                command.Parameters.Add("@IstBetriebsmittel", DbType.Boolean);
                command.Parameters.Add("@IstKronhoehen", DbType.Boolean);
                command.Parameters.Add("@IstNMinAnalyse", DbType.Boolean);
                command.Parameters.Add("@IstBodenanalyse", DbType.Boolean);
                command.Parameters.Add("@IstPflanzung", DbType.Boolean);
                foreach (var workProcess in _workProcesses)
                {
                    command.Parameters["@ArbeitsverfahrenId"].Value = workProcess.Id;
                    command.Parameters["@Nummer"].Value = workProcess.Number;
                    command.Parameters["@Bezeichnung"].Value = workProcess.Title;
                    command.Parameters["@IstBodenmassnahme"].Value = workProcess.IsGroundAction;
                    command.Parameters["@IstPflanzenschutz"].Value = workProcess.IsPlantsProtection;
                    command.Parameters["@IstDuengung"].Value = workProcess.IsFertilization;
                    // WorkProcess supplies nothing for these five columns, so every row gets null
                    // for them.
                    command.Parameters["@IstBetriebsmittel"].Value = null;
                    command.Parameters["@IstKronhoehen"].Value = null;
                    command.Parameters["@IstNMinAnalyse"].Value = null;
                    command.Parameters["@IstBodenanalyse"].Value = null;
                    command.Parameters["@IstPflanzung"].Value = null;
                    command.ExecuteNonQuery();
                }
            });


        }

    }
}
