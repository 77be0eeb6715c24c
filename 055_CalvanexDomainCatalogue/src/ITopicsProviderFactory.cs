/*
 * Creates a topics provider for a single course.
 */
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue
{
    public interface ITopicsProviderFactory
    {
        ITopicsProvider Create(Course course);
    }
}
