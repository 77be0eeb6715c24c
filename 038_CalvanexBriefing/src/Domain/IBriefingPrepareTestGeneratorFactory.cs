/*
 * Creates the preparation test generator for a given briefing test result.
 */
using Calvanex.Briefing.Domain.DataServices;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain
{
    public interface IBriefingPrepareTestGeneratorFactory
    {
        IRandomPrepareTestGenerator Make(BriefingTestResult briefingTestResult);
    }
}
