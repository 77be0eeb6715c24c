/*
 * Returns a collection of material file names.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue
{
    public interface IMaterialFilesRepository
    {
        ICollection<string> GetMaterialsFileNames();
    }
}
