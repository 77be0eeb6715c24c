/*
 * Builds the whole catalogue for a material type and a set of sources, either as an untyped object
 * or as mapped scroll items, or writes it out as JSON. type is a flags value, so Both or All asks
 * for several kinds at once; questionnaires are included unless withQuestionnaire is false.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IWholeCatalogueProvider
    {
        object GetWholeCatalogue(
            MaterialType type,
            CourseSource[] sources,
            bool withQuestionnaire = true
            );

        IEnumerable<CatalogueScrollItem> GetWholeMappedCatalogue(
            MaterialType type,
            CourseSource[] sources,
            bool withQuestionnaire = true
            );
        void GenerateWholeCatalogueJson(
            MaterialType type,
            CourseSource[] sources
            );
    }
}
