/*
 * Its condition is always true, so it matches every item and leaves an And combination unchanged.
 */
using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public class TrueSpecification<T> : Specification<T> where T : class
    {
        protected override Expression<Func<T, bool>> Condition
        {
            get { return item => true; }
        }
    }
}
