/*
 * Express test narrowed to one topic: it inherits the course test's data, adds that topic and
 * reports ExpressTestOnTopic.
 */
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class PrepareOnTopicAttemptSchema : PrepareOnCourseAttemptSchema
    {
        public virtual CachedTopicSchema TopicMapped { get; set; }

        public override AttemptType AttemptType => AttemptType.ExpressTestOnTopic;
    }
}
