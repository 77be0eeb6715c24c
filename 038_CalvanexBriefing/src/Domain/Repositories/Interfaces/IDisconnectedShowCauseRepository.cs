/*
 * Tells whether a cause is shown for a given worker and briefing pair.
 */
namespace Calvanex.Briefing.Domain.Repositories.Interfaces
{
    public interface IDisconnectedShowCauseRepository
    {
        bool ShowCause(int workerid, int briefingid);
    }
}
