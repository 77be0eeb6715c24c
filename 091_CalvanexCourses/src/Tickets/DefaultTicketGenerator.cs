/*
 * Ticket generator over CourseTopic and CourseQuestion objects that wraps each selected question
 * list into a numbered CourseTicket; the selection itself happens in the generic base.
 */
using System.Collections.Generic;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses.Tickets
{
    public class DefaultTicketGenerator : GenericTicketGenerator<CourseTopic, CourseQuestion, CourseTicket>
    {
        public DefaultTicketGenerator(GeneratorDocument document)
            : base(document)
        {
        }
        public DefaultTicketGenerator(int ticketsAmount, int questionsInTicket, int maxErrors)
            : base(ticketsAmount, questionsInTicket, maxErrors)
        {
        }
        protected override CourseTicket CreateOutput(int number, IList<CourseQuestion> questions)
        {
            return new CourseTicket(number, questions);
        }
    }
}
