/*
 * Joins child specifications with OrElse, folding from the left. For [A, B, C] the result is (A ||
 * B) || C, and any child being true is enough.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    /// <summary>
    /// Логическое «ИЛИ»
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class OrSpecification<T> : CompositeSpecification<T> where T : class
    {
        public OrSpecification() : base() { }
        public OrSpecification(params Specification<T>[] specs) : base(specs) { }

        protected override Expression<Func<T, bool>> Condition
        {
            get
            {
                // An empty list makes First throw InvalidOperationException, so add at least one
                // child first.
                var first = Specifications.First();
                return Specifications.Skip(1).Aggregate(first,
                    (current, spec) => current.Or(spec));
            }
        }
    }
}
