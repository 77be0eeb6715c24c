/*
 * Wraps a ready-made expression as a specification and returns it unchanged. This lets composed or
 * retyped expressions use the operators and IsSatisfiedBy.
 */
using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public class ProxySpecification<T> : Specification<T> where T : class
    {
        private Expression<Func<T, bool>> _expr; 

        public ProxySpecification(Expression<Func<T, bool>> expr)
        {
            _expr = expr;
        }

        protected override Expression<Func<T, bool>> Condition
        {
            get { return _expr; }
        }
    }
}
