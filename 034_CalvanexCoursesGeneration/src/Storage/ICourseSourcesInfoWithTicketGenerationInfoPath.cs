/*
 * Adds a path string for ticket generation info to the course sources contract.
 */
namespace Calvanex.Courses.Generation.Storage
{
    public interface ICourseSourcesInfoWithTicketGenerationInfoPath : ICourseSourcesInfo
    {
        string TicketGenerationInfoPath { get; }
    }
}
