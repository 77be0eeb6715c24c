/*
 * Specializes GenericTicketGenerator for course topics and questions. The base class does the
 * generating, and this class only wraps each ticket's number and questions in a CourseTicket.
 */
using System.Collections.Generic;

using Calvanex.Courses;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Courses.Generation.Tickets
{
	public class DefaultTicketGenerator : GenericTicketGenerator<CourseTopic, CourseQuestion, CourseTicket>
	{
		public DefaultTicketGenerator(Format.GeneratorDocument document) : base(document)
		{
		}

		public DefaultTicketGenerator(int ticketsAmount, int questionsInTicket, int maxErrors, TopicDistributionType distributionType) : base(ticketsAmount, questionsInTicket, maxErrors, distributionType)
		{
		}

		protected override CourseTicket CreateOutput(int number, IList<CourseQuestion> questions)
		{
			return new CourseTicket(number, questions);
		}
	}
}
