/*
 * Base for query specifications. It stores a predicate as an expression tree so a LINQ provider
 * can translate it. The operators !, & and | wrap specifications into Not, And and Or composites,
 * and the implicit conversion lets a specification be passed where an expression is expected.
 */
using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public abstract class Specification<T>: ISpecification<T> where T: class
    {
        protected abstract Expression<Func<T, bool>> Condition { get; }

        public static implicit operator Expression<Func<T, bool>>(Specification<T> spec) {
            return spec.Condition;
        }

        public static Specification<T> operator !(Specification<T> spec) {
            return new NotSpecification<T>(spec);
        }

        public static Specification<T> operator |(Specification<T> first, Specification<T> second) {
            return new OrSpecification<T>(first, second);
        }

        public static Specification<T> operator &(Specification<T> first, Specification<T> second) {
            return new AndSpecification<T>(first, second);
        }

        public bool IsSatisfiedBy(T item) {
            // The expression is compiled again on every call, which is costly when the check runs
            // in a loop.
            return Condition.Compile().Invoke(item);
        }
    }
}
