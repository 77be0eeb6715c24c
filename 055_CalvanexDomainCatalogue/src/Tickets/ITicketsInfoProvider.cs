/*
 * Declares a lookup that returns a TicketsInfo value for one Course.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Tickets
{
    public interface ITicketsInfoProvider
    {
        TicketsInfo GetTicketsInfo(Course course);
    }
}
