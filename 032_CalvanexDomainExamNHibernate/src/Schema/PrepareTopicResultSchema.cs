/*
 * One row of an express test's per-topic progress. It links the owning course attempt and a topic
 * to a PrepareState, under an int key.
 */
using Calvanex.Domain.Common.Prepare;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class PrepareTopicResultSchema : IEntity<int>
    {
        public virtual PrepareOnCourseAttemptSchema AttemptMapped { get; set; }

        public virtual CachedTopicSchema TopicMapped { get; set; }

        public virtual PrepareState TopicState { get; set; }

        public virtual int Id { get; set; }

        #region IEntity

        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion
    }
}
