/*
 * Exposes the settable IsGlobal flag shared by the filterable models.
 */
namespace Calvanex.Briefing.Domain.Utils
{
    public interface IGlobalContainingModel
    {
        bool IsGlobal { get; set; }
    }
}
