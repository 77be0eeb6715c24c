using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// The professions directory of a node (the lookups and get-or-create that normative excerpt
    /// import and the lookup screens use).
    /// </summary>
    public interface IProfessionRepository : IDirectoryRepository<Profession, int>
    {
    }
}
