/*
 * Factory that makes an ITicketRepository for a given Course.
 */
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Tickets
{
    public interface ITicketRepositoryFactory
    {
        ITicketRepository Create(Course course);
    }
}
