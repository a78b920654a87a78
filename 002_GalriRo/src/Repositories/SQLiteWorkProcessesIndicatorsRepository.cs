/*
 * Declares an IRepository<IBaseEntity> for WorkProcessIndicator entities which, unlike the other
 * repositories here, does not derive from SQLiteRepositoryBase.
 */
using Mono.Data.Sqlite;
using GalriRo.DataStructures;
using System.Collections.Generic;

namespace GalriRo.Repositories
{
    internal class SQLiteWorkProcessesIndicatorsRepository : IRepository<IBaseEntity>
    {
        private IList<WorkProcessIndicator> _workProcessIndicators = new List<WorkProcessIndicator>();
        
        public void Save(IList<IBaseEntity> list)
        {
        }
    }
}
