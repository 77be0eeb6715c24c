/*
 * Joins its child specifications with AndAlso, folding from the left. For [A, B, C] the result is
 * (A && B) && C.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public class AndSpecification<T> : CompositeSpecification<T> where T : class
    {
        public AndSpecification() : base() { }
        public AndSpecification(params Specification<T>[] specifications) : base(specifications) { }

        protected override Expression<Func<T, bool>> Condition
        {
            get
            {
                // With no children, First throws InvalidOperationException, so the parameterless
                // form needs Add before Condition is read.
                var first = Specifications.First();
                return Specifications.Skip(1).Aggregate(first,
                    (current, spec) => current.And(spec));
            }
        }
    }
}
