/*
 * Adds events to the local database's event set and saves them with one SaveChangesAsync call.
 */
using System.Threading;
using System.Threading.Tasks;
using Calvanex.Exam.Domain;
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Dal.Ef.LocalDb
{
    public class DefaultManualEventStoreProducer : IManualEventStoreProducer
    {
        private readonly CalvanexExamLocalDbContext _context;

        public DefaultManualEventStoreProducer(CalvanexExamLocalDbContext context)
        {
            _context = context;
        }

        public Task ProduceAsync(params Event[] events)
        {
            // The overload without a token passes CancellationToken.None.
            return ProduceAsync(CancellationToken.None, events);
        }

        public async Task ProduceAsync(CancellationToken cancellationToken, params Event[] events)
        {
            var dbSet = _context.Set<Event>();
            foreach (var evt in events)
            {
                await dbSet.AddAsync(evt, cancellationToken);
            }

            // Saves every pending change tracked by this context, not only these events; with no
            // events there may be nothing to save.
            await _context.SaveChangesAsync(cancellationToken);
        }
    }
}
