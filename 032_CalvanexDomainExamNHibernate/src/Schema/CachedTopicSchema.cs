/*
 * Stores a cached topic with a link to its course schema, and forwards IEntity.Id to the inherited
 * int Id.
 */
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedTopicSchema : CachedTopic, IEntity<int>
    {
        public virtual CachedCourseSchema CourseMapped { set; get; }

        #region IEntity


        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion
    }
}
