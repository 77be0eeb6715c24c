/*
 * Negates a wrapped specification. A null spec is rejected at construction, and the negated
 * expression is rebuilt through the Not extension on each read.
 */
using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public class NotSpecification<T> : Specification<T> where T : class
    {
        private Specification<T> _spec;

        public NotSpecification(Specification<T> spec)
        {
            if (spec == null)
            {
                throw new ArgumentNullException("spec");
            }

            _spec = spec;
        }

        protected override Expression<Func<T, bool>> Condition
        {
            get
            {
                return _spec.Not();
            }
        }
    }
}
