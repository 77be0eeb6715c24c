/*
 * Writes a set of branches generated from normatives to an output stream.
 */
using System.Collections.Generic;
using System.IO;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface IExcerptCatalogueExporter
    {
        void Export(IEnumerable<GeneratedFromNormativesUserMaterialBranch> branches, Stream output);
    }
}
