/*
 * Stores a briefing's streaming content and returns the outcome.
 */
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain
{
    public interface IBriefingWithStreamingContentStore
    {
        StoreStreamingContentResult Store(Entities.Briefing briefing);
    }
}
