using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class TicketsInfo
    {
        public TicketsInfo()
        {
            // Starts empty, so TicketsAmount reads 0 on a new instance.
            this.Tickets = new List<Ticket>();
        }

        /// <summary>
        /// Derived from Tickets, so it has no setter; three tickets in the list give 3.
        /// </summary>
        public int TicketsAmount { get { return this.Tickets.Count; } }

        public virtual int QuestionsInTicket { get; set; }

        public virtual int AllowedMistakesCount { get; set; }

        /// <summary>
        /// Можно ли удалять билеты из JS библиотеки Ext.
        /// </summary>
        /// <remarks>
        /// Добавлено для обратной совместимости до введения изменений о мультиразмерности билетов.
        /// </remarks>
        public virtual bool AllowDeleteTickets { get; set; }

        public virtual IList<Ticket> Tickets { get; protected set; }
    }
}
