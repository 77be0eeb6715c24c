/*
 * Produces a random briefing test result each time it is called.
 */
namespace Calvanex.Briefing.Domain
{
    public interface IRandomBriefingTestGenerator
    {
        CreateRandomBriefingTestResult CreateRandomTest();
    }
}
