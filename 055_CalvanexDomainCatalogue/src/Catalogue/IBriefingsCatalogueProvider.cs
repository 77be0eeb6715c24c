/*
 * Builds a briefings catalogue from the given course sources and returns it as an untyped object.
 */
namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IBriefingsCatalogueProvider
    {
        object GetBriefingsCatalogue(CourseSource[] sources);
    }
}
