/*
 * Adds an int key to a cached employee position so it can be stored, and forwards the untyped
 * IEntity.Id to that key.
 */
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedEmployeePositionSchema : CachedEmployeePosition, IEntity<int>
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
