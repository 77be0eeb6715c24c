/*
 * A numbered, titled ticket holding a sequence of questions.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public class Ticket
    {
        public Ticket()
        {
            // Starts as an empty list so Questions is never null on a new ticket; only derived
            // types can replace it.
            Questions = new List<Question>();
        }

        public virtual int Number { get; set; }

        public virtual Guid UniqueId { get; set; }

        public virtual string Title { get; set; }

        public virtual IEnumerable<Question> Questions { get; protected set; }
    }
}
