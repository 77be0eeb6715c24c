/*
 * Specification matching permanent entities whose IsActive flag is true, which filters out
 * entities that PermanentRepository has soft-deleted.
 */
using System;
using System.Linq.Expressions;
using JALNOTIX.Core.Data.Specifications;

namespace JALNOTIX.Core.Data.Entities
{
    public class EntityIsActive<T> : Specification<T> where T : class, IPermanent
    {
        protected override Expression<Func<T, bool>> Condition
        {
            get
            {
                return p => p.IsActive;
            }
        }
    }
}
