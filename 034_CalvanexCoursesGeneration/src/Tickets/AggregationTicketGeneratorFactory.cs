/*
 * Creates an AggregationTicketsGenerator from the options' ticket count, questions per ticket and
 * allowed mistakes, plus the requested topic distribution type.
 */
using Calvanex.Courses.Generation.Aggregation;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Courses.Generation.Tickets
{
	public class AggregationTicketGeneratorFactory : ITicketGeneratorFactory<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket>
	{
		public ITicketGenerator<AggregatableFacade, AggregatableQuestion, AggregationCourseTicket> Create(ITicketOptions options, TopicDistributionType distributionType)
		{
			return new AggregationTicketsGenerator(options.TicketsAmount, options.QuestionsInTicket, options.AllowedMistakesCount, distributionType);
		}
	}
}
