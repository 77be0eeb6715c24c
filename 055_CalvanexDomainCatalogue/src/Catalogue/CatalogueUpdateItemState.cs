/*
 * Outcome of updating one catalogue item: success, skipped, warning or error, numbered implicitly
 * from 0.
 */
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public enum CatalogueUpdateItemState
    {
        Success,
        Skipped,
        Warning,
        Error,
    }
}
