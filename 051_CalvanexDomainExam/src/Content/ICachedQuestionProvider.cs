/*
 * Supplies cached questions keyed by int, and adds a lookup of the question behind a task id.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.Content
{
    public interface ICachedQuestionProvider : IEntityProvider<CachedQuestion, int>
    {
        CachedQuestion GetByTaskId(int taskId);
    }
}
