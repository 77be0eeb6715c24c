/*
 * Gives a cached company an int key so it can be stored, and IEntity.Id reads and writes that same
 * key.
 */
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedCompanySchema : CachedCompany, IEntity<int>
    {
        public virtual int Id { get; set; }
        #region IEntity
        

        object IEntity.Id
        {
            get { return Id; }
            // Unboxing needs an exact int, so assigning a boxed long such as 5L throws
            // InvalidCastException.
            set { Id = (int)value; }
        }
        #endregion IEntity
        
    }
}
