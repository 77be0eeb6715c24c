/*
 * Specification whose condition is true for every item, so filtering by it keeps every row.
 */
using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public class TrueSpecification<T> : Specification<T> where T : class
    {
        protected override Expression<Func<T, bool>> Condition
        {
            get
            {
                return item => true;
            }
        }
    }
}
