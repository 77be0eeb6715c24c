/*
 * Specification pattern: a predicate on reference-type items, contravariant in T.
 */
namespace JALNOTIX.Core.Data.Specifications
{
    public interface ISpecification<in T> where T : class
    {
        bool IsSatisfiedBy(T item);
    }
}
