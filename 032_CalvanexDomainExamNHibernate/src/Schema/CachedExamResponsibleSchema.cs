/*
 * Gives a cached exam responsible an int key for storage, and IEntity.Id reads and writes that
 * same key.
 */
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedExamResponsibleSchema : CachedExamResponsible, IEntity<int>
    {
        public virtual int Id { get; set; }
        #region IEntity

      
        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }
        #endregion IEntity
    }
}
