/*
 * Gives entities a typed Id; the new Id hides the object-typed Id inherited from IEntity.
 */
namespace JALNOTIX.Core.Data
{
    public interface IEntity<TId> : IEntity
    {
        new TId Id { get; set; }
    }
}
