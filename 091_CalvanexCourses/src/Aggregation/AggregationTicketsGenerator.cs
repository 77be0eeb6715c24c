/*
 * Specializes the generic ticket generator for aggregated questions. It can be configured from a
 * generator document or from an explicit ticket count, questions per ticket and error limit, and
 * each produced question set becomes an AggregationCourseTicket.
 */
using System.Collections.Generic;
using Calvanex.Courses.Stubs;
using Calvanex.Courses.Tickets;
using Calvanex.Courses.Xml;

namespace Calvanex.Courses.Aggregation
{
    public class AggregationTicketsGenerator : GenericTicketGenerator<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket>
    {
        public AggregationTicketsGenerator(GeneratorDocument document) 
            : base(document)
        {
        }
        public AggregationTicketsGenerator(int ticketsAmount, int questionsInTicket, int maxErrors) 
            : base(ticketsAmount, questionsInTicket, maxErrors)
        {
        }

        protected override AggregationCourseTicket CreateOutput(int number, IList<AggregatableQuestion> questions)
        {
            // Wraps the given number and questions into a ticket with a fresh id.
            return new AggregationCourseTicket(number, questions);
        }
    }
}
