/*
 * Maps topic express-test attempts as a subclass whose only addition is a topic reference, which
 * has no cascade and must point to an already saved topic.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class PrepareOnTopicAttemptSchemaMap : SubclassMap<PrepareOnTopicAttemptSchema>
    {
        public PrepareOnTopicAttemptSchemaMap()
        {
            DiscriminatorValue((int)AttemptType.ExpressTestOnTopic);
            References(a => a.TopicMapped,
                        "TopicId");
        }
    }
}
