/*
 * Tells, by node id, whether that node has god mode.
 */
namespace Calvanex.Exam.Domain.Repositories;

public interface INodeRepository
{
    Task<bool> HasGodModeAsync(Guid calvanexNodeId);
}
