/*
 * Stores the links between plant protection products and crops in the
 * PflanzenschutzmittelKulturarten table through CreateConnection from SQLiteRepositoryBase. It
 * also reads back the product ids linked to one crop.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace GalriRo.Repositories
{
    public class SQLiteProtectorsCulturesRepository : SQLiteRepositoryBase, IProtectorsCulturesRepository, IRepository<IBaseEntity>
    {
        /// <summary>
        /// The long id goes in as an Int32 parameter. Each id is read with GetInt32 and widened to
        /// long, and a crop with no match gives an empty list.
        /// </summary>
        public IList<long> GetProtectorsIdsByCultureId(long cultureId)
        {
            List<long> protectorsIds = new List<long>();

            CreateConnection(command =>
            {
                command.CommandText = "select PflanzenschutzmittelId from [PflanzenschutzmittelKulturarten] where kulturartid = @cultureId;";
                command.Parameters.Add("@cultureId", System.Data.DbType.Int32).Value = cultureId;

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        protectorsIds.Add(reader.GetInt32(0));
                    }
                }
            }
                            );

            return protectorsIds;
        }

        /// <summary>
        /// The cast to PflanzenschutzmittelKulturart happens inside the callback, after the delete,
        /// so a wrong item type throws there and the rollback keeps the old rows. The insert names
        /// no columns, so the values follow the table's column order.
        /// </summary>
        public void Save(IList<IBaseEntity> protectors)
        {
            CreateConnection(command =>
            {
                command.CommandText = "delete from PflanzenschutzmittelKulturarten";
                command.ExecuteNonQuery();
                command.CommandText = "insert or replace into PflanzenschutzmittelKulturarten values(@psmid,@cultureid);";
                command.Parameters.Add("@psmid", DbType.Int32);
                command.Parameters.Add("@cultureid", DbType.Int32);

                foreach (PflanzenschutzmittelKulturart meinPsm in protectors)
                {
                    command.Parameters["@psmid"].Value = meinPsm.PflanzenschutzmittelId;
                    command.Parameters["@cultureid"].Value = meinPsm.KulturartId;
                    command.ExecuteNonQuery();
                }
            }
            );
        }

    }
}
