/*
 * Generic contract that converts a source object into the target type.
 */
namespace Calvanex.Briefing.Domain.DataServices
{
    public interface IMapper<TSource, TTarget>
    {
        TTarget Map(TSource source);
    }
}
