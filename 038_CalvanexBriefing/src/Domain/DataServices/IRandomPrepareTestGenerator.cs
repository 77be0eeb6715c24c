/*
 * Produces a randomly chosen set of briefing questions for a preparation test.
 */
using System.Collections.Generic;

using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.DataServices
{
    public interface IRandomPrepareTestGenerator
    {
        IEnumerable<BriefingQuestion> CreateRandomTest();
    }
}
