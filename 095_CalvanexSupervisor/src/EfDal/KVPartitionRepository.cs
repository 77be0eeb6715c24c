/*
 * Reads every row of the key-value partition table, unfiltered and untracked, so the returned
 * entities are detached from the context and edits to them are not persisted.
 */
using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Supervisor.EfDal
{
    public class KVPartitionRepository : IReadOnlyEntityRepository<KVPartition>
    {
        private readonly CalvanexContext _dbContext;

        public KVPartitionRepository(CalvanexContext dbContext)
        {
            _dbContext = dbContext;
        }

        public async Task<ICollection<KVPartition>> GetAllAsync()
            => await _dbContext.Set<KVPartition>().AsNoTracking().ToListAsync();
    }
}
