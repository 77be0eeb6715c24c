/*
 * Combines specifications with a logical OR by folding the list from left to right.
 */
using System;
using System.Linq.Expressions;
using System.Linq;

namespace JALNOTIX.Core.Data.Specifications
{
    public class OrSpecification<T>: CompositeSpecification<T> where T: class {
        public OrSpecification() : base() { }
        
        public OrSpecification(params Specification<T>[] specs) : base(specs) { }

        protected override Expression<Func<T, bool>> Condition {
            get {
                // With no specifications, First throws InvalidOperationException. The & and |
                // operators nest rather than flatten, so a | b | c becomes Or(Or(a, b), c).
                var left = Specifications.First();
                return Specifications.Skip(1).Aggregate(left, (current, spec) 
                    => current.Or(spec));
            }
        }
    }
}
