/*
 * Repository of system events with int ids that returns a collection result for a filter.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Filters;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    public interface ISystemEventRepository<T> : IRepository<T, int> where T : SystemEvent
    {
        SystemEventCollectionsResult GetAll(SystemEventFilter filter);
    }
}
