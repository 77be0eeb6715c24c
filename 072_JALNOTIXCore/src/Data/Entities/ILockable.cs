/*
 * Contract for entities that have a settable IsLocked flag.
 */
namespace JALNOTIX.Core.Data.Entities
{
    public interface ILockable
    {
        bool IsLocked { get; set; }
    }
}
