/*
 * Records a security event as one row in the securityevents table through raw SQL, storing the
 * local time at second precision, the value's text form as eventtype, isprivate as false and its
 * integer value as sortorder.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Repositories;
using System;
using System.Threading.Tasks;

namespace Calvanex.Supervisor.EfDal
{
    public class SecurityEventRepository : IInsertOnlyEntityRepository<SecurityEventType>
    {
        private readonly CalvanexContext _dbContext;
        private const string _dateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        public SecurityEventRepository(CalvanexContext dbContext)
        {
            _dbContext = dbContext;
        }

        public Task InsertAsync(SecurityEventType entity)
        {
            return _dbContext.Database.ExecuteSqlRawAsync($"INSERT INTO securityevents (timestamp, eventtype, isprivate, sortorder) " +
                $"VALUES('{DateTime.Now.ToString(_dateTimeFormat)}', '{entity}', false, {(int)entity})");
        }
    }
}
