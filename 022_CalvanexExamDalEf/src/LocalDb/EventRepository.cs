/*
 * Finds the highest event sequence number in the local database.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Dal.Ef.LocalDb
{
    public class EventRepository : IEventRepository
    {
        private readonly IRepository<Event, int> _repository;

        public EventRepository(IRepository<Event, int> repository)
        {
            _repository = repository;
        }

        public async Task<long> FetchMaxSequenceAsync()
        {
            var evtSequences = await _repository.GetAll()
                .Select(e => e.Seq)
                .ToListAsync();
            // All Seq values are loaded into memory before the maximum is taken; an empty table
            // yields 0.
            return evtSequences.Any() ? evtSequences.Max(e => e) : 0;
        }
    }
}
