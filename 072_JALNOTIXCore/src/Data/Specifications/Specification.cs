/*
 * Base of all specifications. Subclasses supply Condition, and the implicit conversion hands it to
 * LINQ. The !, | and & operators wrap their operands in Not, Or and And specifications, and
 * IsSatisfiedBy tests a single object in memory.
 */
using System;
using System.Linq.Expressions;

namespace JALNOTIX.Core.Data.Specifications
{
    public abstract class Specification<T> : ISpecification<T> where T : class
    {
        protected abstract Expression<Func<T, bool>> Condition { get; }

        public static implicit operator Expression<Func<T, bool>>(Specification<T> spec)
        {
            return spec.Condition;
        }

        public static Specification<T> operator !(Specification<T> spec)
        {
            return new NotSpecification<T>(spec);
        }

        /// <summary>
        /// Chained use nests pairs: a | b | c becomes Or(Or(a, b), c).
        /// </summary>
        public static Specification<T> operator |(Specification<T> first, Specification<T> second)
        {
            return new OrSpecification<T>(first, second);
        }

        public static Specification<T> operator &(Specification<T> first, Specification<T> second)
        {
            return new AndSpecification<T>(first, second);
        }

        public bool IsSatisfiedBy(T item)
        {
            // Condition is compiled again on every call.
            return Condition.Compile()(item);
        }
    }
}
