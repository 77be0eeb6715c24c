/*
 * Creates a DefaultTicketGenerator from the options' ticket count, questions per ticket and
 * allowed mistakes, plus the distribution type.
 */
using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Courses.Generation.Tickets
{
	public class DefaultTicketGeneratorFactory : ITicketGeneratorFactory<CourseTopic, CourseQuestion, CourseTicket>
	{
		public ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket> Create(ITicketOptions options, TopicDistributionType distributionType)
		{
			return new DefaultTicketGenerator(options.TicketsAmount, options.QuestionsInTicket, options.AllowedMistakesCount, distributionType);
		}
	}
}
