/*
 * Creates a random briefing test generator from a test result, a question count, the briefing
 * history and a preshift flag.
 */
using Calvanex.Briefing.Domain.DataServices;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain
{
    public interface IBriefingTestGeneratorFactory
    {
        IRandomBriefingTestGenerator Make(BriefingTestResult result, int questionsCount, BriefingHistory history, bool isPreshift);
    }
}
