/*
 * Common shape for directory records: an id of any type, a name and an active flag.
 */
namespace Calvanex.Domain.Catalogue.Entities
{
    public interface IDirectoryEntity<TId>
    {
        TId Id { get; set; }

        string Name { get; set; }

        bool IsActive { get; set; }
    }
}
