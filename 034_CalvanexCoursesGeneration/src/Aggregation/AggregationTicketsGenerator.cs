/*
 * Specializes the generic ticket generator for aggregated facades and questions. Both constructors
 * only forward their settings to the base, and CreateOutput wraps each chosen question list and
 * its number into an AggregationCourseTicket.
 */
using System.Collections.Generic;
using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses.Generation.Tickets.Format;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Courses.Generation.Aggregation
{
    public class AggregationTicketsGenerator : GenericTicketGenerator<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket>
    {
        public AggregationTicketsGenerator(GeneratorDocument document)
            : base(document)
        {
        }

        public AggregationTicketsGenerator(int ticketsAmount, int questionsInTicket, int maxErrors, TopicDistributionType distributionType)
            : base(ticketsAmount, questionsInTicket, maxErrors, distributionType)
        {
        }

        protected override AggregationCourseTicket CreateOutput(int number, IList<AggregatableQuestion> questions)
        {
            return new AggregationCourseTicket(number, questions);
        }
    }
}
