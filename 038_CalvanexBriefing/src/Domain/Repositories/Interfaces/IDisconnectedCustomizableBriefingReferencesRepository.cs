/*
 * Returns, for the given briefing ids, a two-level map keyed by ints that ends in boolean flags.
 */
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.Repositories.Interfaces
{
    public interface IDisconnectedCustomizableBriefingReferencesRepository
    {
        Dictionary<int, Dictionary<int, bool>> GetAll(ICollection<int> briefingIds);
    }
}
