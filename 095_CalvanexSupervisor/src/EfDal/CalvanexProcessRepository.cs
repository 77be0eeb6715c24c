/*
 * Supplies the full list of supervised processes: the non-deleted rows of the nodes table plus
 * five built-in microservice entries whose port and executable path come from the supervisor
 * configuration. Database rows come first in the result, followed by each built-in entry that is
 * not equal to one of them.
 */
using Calvanex.Supervisor.Domain.Entities;
using Calvanex.Supervisor.Domain.Repositories;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvanex.Supervisor.Shared.ProcessManagement;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Supervisor.EfDal
{
    public class CalvanexProcessRepository : IReadOnlyEntityRepository<CalvanexProcess>
    {
        private readonly CalvanexContext _dbContext;
        private readonly ISupervisorConfiguration _configuration;

        public CalvanexProcessRepository(CalvanexContext dbContext, ISupervisorConfiguration configuration)
        {
            _dbContext = dbContext;
            _configuration = configuration;
        }

        public async Task<ICollection<CalvanexProcess>> GetAllAsync()
        {
            // Rows are read untracked, so changes to the returned entities are not saved by this
            // context; rows flagged IsDeleted are filtered in the query and never reach the
            // result, and Union later also drops duplicates among the rows themselves.
            var dbEntities = await _dbContext.Set<CalvanexProcess>().AsNoTracking().Where(e => !e.IsDeleted).ToListAsync();

            // New instances are built on every call from the current configuration values, one per
            // microservice: exam, sink, auth, sub and stat.
            var constantEntities = new CalvanexProcess[]
            {
                CalvanexMicroserviceProcess.MakeCalvanexExamMicroserviceProcess(
                    _configuration.CalvanexExamMicroservicePort,
                    _configuration.CalvanexExamMicroserviceExePath),
                CalvanexMicroserviceProcess.MakeCalvanexSinkMicroserviceProcess(
                    _configuration.CalvanexSinkMicroservicePort,
                    _configuration.CalvanexSinkMicroserviceExePath),
                CalvanexMicroserviceProcess.MakeCalvanexAuthMicroserviceProcess(
                    _configuration.CalvanexAuthMicroservicePort,
                    _configuration.CalvanexAuthMicroserviceExePath),
                CalvanexMicroserviceProcess.MakeCalvanexSubMicroserviceProcess(
                    _configuration.CalvanexSubMicroservicePort,
                    _configuration.CalvanexSubMicroserviceExePath),
                CalvanexMicroserviceProcess.MakeCalvanexStatMicroserviceProcess(
                    _configuration.CalvanexStatMicroservicePort,
                    _configuration.CalvanexStatMicroserviceExePath)
            };

            // Union drops items that compare equal under CalvanexProcess equality and keeps the first
            // one, so a database row wins over an equal built-in entry.
            return dbEntities.Union(constantEntities).ToList();
        }
    }
}
