/*
 * Generic contract that checks one entity and reports whether it passes.
 */
namespace Calvanex.Briefing.Domain.DataServices
{
    public interface IEntityValidator<T>
    {
        bool Validate(T entity);
    }
}
