/*
 * Declares the storage contract for Ticket entities keyed by Guid, plus one lookup by int number.
 */
using System;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Tickets
{
    public interface ITicketRepository :
        IRepository<Ticket, Guid>,
        IInsertableRepository<Ticket, Guid>,
        IEntityProvider<Ticket, Guid>
    {
        Ticket GetByNumber(int number);
    }
}
