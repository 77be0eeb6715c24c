/*
 * Extends the base entity contract with a read-write identifier of type TId.
 */
namespace JALNOTIX.Core.Data
{
	public interface IEntity<TId> : IEntity
	{
		TId Id { get; set; }
	}
}
