/*
 * Combines specifications with a logical AND by folding the list from left to right. The list is
 * read each time Condition is read.
 */
using System;
using System.Linq.Expressions;
using System.Linq;

namespace JALNOTIX.Core.Data.Specifications
{
    public class AndSpecification<T> : CompositeSpecification<T> where T : class
    {
        public AndSpecification() : base() { }

        public AndSpecification(params Specification<T>[] specifications) : base(specifications) { }
    
        protected override Expression<Func<T,bool>> Condition {
            get {
                // With no specifications, First throws InvalidOperationException; with one, that
                // specification's condition is used alone.
                var left = Specifications.First();
                return Specifications.Skip(1).Aggregate(left, (current, spec) 
                    => current.And(spec));
            }
        }
    }
}
