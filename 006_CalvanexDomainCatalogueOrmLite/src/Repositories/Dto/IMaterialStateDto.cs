/*
 * Shared contract for DTOs exposing a settable IsActive flag.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public interface IMaterialStateDto
    {
        bool IsActive { get; set; }
    }
}
