/*
 * Cached topic that also carries a preparation state through IStatefulTopic.
 */
using Calvanex.Domain.Common.Prepare;

namespace Calvanex.Domain.Exam.Entities
{
    public class CachedPrepareTopic : CachedTopic, IStatefulTopic
    {
        public virtual PrepareState State { get; set; }
    }
}
