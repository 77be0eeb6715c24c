/*
 * Exposes all tickets from the ticket repository as a list fetched on the first read of Tickets
 * and then cached; assigning Tickets replaces that loader with the given list.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Entities.Pseudo;
    using global::Calvanex.Domain.Catalogue.Tickets;

    internal class LazyTicketsInfo : TicketsInfo
    {
        private ITicketRepository _ticketRepository;
        private Lazy<IList<Ticket>> _tickets;

        public LazyTicketsInfo(ITicketRepository ticketRepository)
        {
            if (ticketRepository == null)
                throw new ArgumentNullException("ticketRepository");

            _ticketRepository = ticketRepository;
            _tickets = new Lazy<IList<Ticket>>(GetTickets);
        }

        private IList<Ticket> GetTickets()
        {
            // Materializes the whole GetAll result so the repository is enumerated only once.
            return _ticketRepository.GetAll().ToList();
        }

        public override IList<Ticket> Tickets
        {
            get { return _tickets.Value; }
            protected set { _tickets = new Lazy<IList<Ticket>>(() => value); }
        }
    }
}
