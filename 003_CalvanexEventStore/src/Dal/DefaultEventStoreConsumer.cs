/*
 * Tracks one consumer's read position in each journal and pages through stored events by id.
 * SubscribeAsync must run first for each journal; it loads the saved offset or starts a new one at
 * zero. ConsumeAsync reads events past every held offset, and CommitAsync advances one journal's
 * offset and saves it. Offsets move only on commit, so reading again without committing returns
 * the same events.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.EventStore.Domain.Entities;

namespace Calvanex.EventStore.Dal;

public class DefaultEventStoreConsumer : IEventStoreConsumer
{
    private readonly CalvanexEventStoreDbContext _context;
    /// <summary>
    /// Keyed by journal alone; each value is the in-memory offset that CommitAsync changes and
    /// saves.
    /// </summary>
    private readonly IDictionary<string, Offset> _offsets;

    public DefaultEventStoreConsumer(CalvanexEventStoreDbContext context)
    {
        _context = context;
        _offsets = new Dictionary<string, Offset>();
    }

    public async Task SubscribeAsync(string identity, string journal, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(identity))
        {
            throw new ArgumentNullException(nameof(identity));
        }

        if (string.IsNullOrWhiteSpace(journal))
        {
            throw new ArgumentNullException(nameof(journal));
        }


        // Of the rows matching identity and journal, the one with the highest Value wins, and the
        // higher Id breaks ties.
        var offset = await _context.Set<Offset>().AsNoTracking()
            .OrderByDescending(e => e.Value).ThenByDescending(e => e.Id)
            .FirstOrDefaultAsync(e => e.ConsumerIdentity == identity && e.Journal == journal, cancellationToken);
        // A later subscription to the same journal replaces this entry, even under another
        // identity.
        _offsets[journal] = offset ?? new Offset
        {
            ConsumerIdentity = identity,
            Journal = journal
        };
        
    }

    public Task<List<Event>> ConsumeAsync(int batchSize, CancellationToken cancellationToken = default)
    {
        if (!_offsets.Keys.Any())
        {
            throw new InvalidOperationException("Consumer is not subscribed to any journal");
        }

        var parameters = new List<object>();
        // Example: offsets a=5 and b=0 give "journal = {0} AND id > 5) OR (journal = {1} AND id >
        // 0" with parameters [a, b]; string.Join runs the lambda, so parameters is filled before
        // the query runs.
        var journalConditions = string.Join(") OR (", _offsets.Values
            .Select(o =>
            {
                parameters.Add(o.Journal);
                return $"journal = {{{parameters.Count - 1}}} AND id > {o.Value}";
            }));

        var sql = $"SELECT * FROM \"CalvanexEventStore\".\"events\" WHERE ({journalConditions}) ORDER BY id LIMIT {batchSize};";

        return _context.Set<Event>().FromSqlRaw(sql, parameters.ToArray()).AsNoTracking().ToListAsync(cancellationToken);
    }

    public async Task CommitAsync(Event @event, CancellationToken cancellationToken = default)
    {
        if (@event == null)
        {
            throw new ArgumentNullException(nameof(@event));
        }

        if (!_offsets.ContainsKey(@event.Journal))
        {
            throw new InvalidOperationException($"Consumer is not subscribed to journal [{@event.Journal}]");
        }
        
        var offset = _offsets[@event.Journal];

        // The offset only moves forward; committing an older event still saves but keeps the
        // higher value.
        if (offset.Value < @event.Id)
        {
            offset.Value = @event.Id;
        }

        var offsetSet = _context.Set<Offset>();

        // Id 0 means the row was never stored; after the first save EF sets Id, so later commits
        // take the update branch.
        if (offset.Id == default)
        {
            offset.CreatedBy = DateTime.Now;
            await offsetSet.AddAsync(offset, cancellationToken);
        }
        else
        {
            offset.LastUpdated = DateTime.Now;
            offsetSet.Update(offset);
        }

        await _context.SaveChangesAsync(cancellationToken);
    }
}
