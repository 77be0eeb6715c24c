/*
 * Cached course with an integer Id, also exposed as the untyped IEntity.Id, whose setter accepts
 * only a boxed int.
 */
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.Entities
{
    public class CachedCourseSchema : CachedCourse, IEntity<int>
    {
        public virtual int Id { get; set; }

        #region IEntity impl

        object IEntity.Id
        {
            get => this.Id;
            set => Id = (int)value;
        }

        #endregion
    }
}
