using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Specifications;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Entity-specific extension methods
    /// </summary>
    public static class EntityExtensions
    {
        /// <summary>
        /// Determines whether the entity satisfies the conditions of the specification.
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="entity">The entity.</param>
        /// <param name="specification">The specification.</param>
        public static bool Is<T>(this T entity, ISpecification<T> specification)
            where T : class, IEntity
        {
            // Lets callers write entity.Is(spec) instead of spec.IsSatisfiedBy(entity).
            return specification.IsSatisfiedBy(entity);
        }
    }
}
