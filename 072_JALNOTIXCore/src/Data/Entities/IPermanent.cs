/*
 * Contract for entities that have a settable IsActive flag.
 */
namespace JALNOTIX.Core.Data.Entities
{
    public interface IPermanent
    {
        bool IsActive { get; set; }
    }
}
