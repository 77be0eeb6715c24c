/*
 * Writes an array of catalogue branches to a stream and reads a whole catalogue back from one.
 */
using System.IO;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface ICatalogueSerializer
    {
        void Serialize(ContainerBranch[] catalogue, Stream stream);
        /// <summary>
        /// Qualified with Entities because a bare Catalogue here would resolve to the enclosing
        /// namespace of that name.
        /// </summary>
        Entities.Catalogue Deserialize(Stream stream);
    }
}
