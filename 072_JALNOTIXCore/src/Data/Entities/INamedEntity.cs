/*
 * Contract for entities that carry a readable and writable string Name.
 */
namespace JALNOTIX.Core.Data.Entities
{
    public interface INamedEntity
    {
        string Name { get; set; }
    }
}
