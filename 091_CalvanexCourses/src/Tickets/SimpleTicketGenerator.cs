/*
 * Ticket generator over TopicStub inputs that produces TicketStub outputs carrying question Guids.
 */
using System;
using System.Collections.Generic;
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses.Tickets
{
    public class SimpleTicketGenerator : GenericTicketGenerator<TopicStub, Guid, TicketStub>
    {
        public SimpleTicketGenerator(GeneratorDocument document)
            : base(document)
        {
        }
        public SimpleTicketGenerator(int ticketsAmount, int questionsInTicket, int maxErrors)
            : base(ticketsAmount, questionsInTicket, maxErrors)
        {
        }

        /// <summary>
        /// Each ticket gets a fresh random Id. Number is the one-based index from the generator,
        /// and Questions keeps the same list instance the generator built.
        /// </summary>
        protected override TicketStub CreateOutput(int number, IList<Guid> questions)
        {
            return new TicketStub()
            {
                Id = Guid.NewGuid(),
                Number = number,
                Questions = questions
            };
        }
    }
}
