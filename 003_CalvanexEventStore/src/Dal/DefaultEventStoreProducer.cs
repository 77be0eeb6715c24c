/*
 * Appends one event with text content to a journal, stamped with local time, and saves it at once;
 * its database-assigned Id is what consumers order by and compare with their offsets.
 */
using Calvanex.EventStore.Domain.Entities;

namespace Calvanex.EventStore.Dal;

public class DefaultEventStoreProducer : IEventStoreProducer
{
    private readonly CalvanexEventStoreDbContext _context;

    public DefaultEventStoreProducer(CalvanexEventStoreDbContext context)
    {
        _context = context;
    }
    
    public async Task ProduceAsync(string journal, string content, CancellationToken cancellationToken = default)
    {
        await _context.Set<Event>().AddAsync(
            new Event
            {
                CreatedBy = DateTime.Now,
                Content = content,
                Journal = journal
            },
            cancellationToken);

        await _context.SaveChangesAsync(cancellationToken);
    }
}
