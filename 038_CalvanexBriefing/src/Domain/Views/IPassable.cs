/*
 * Anything that can report whether it has been passed.
 */
namespace Calvanex.Briefing.Domain.Views
{
    public interface IPassable
    {
        bool IsPassed { get; }
    }
}
