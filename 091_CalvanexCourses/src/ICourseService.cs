/*
 * Writes course packages to an output path in three ways: from sources with a ticket generator,
 * from self-contained sources that supply their own course info, or as tests built from a course
 * or from normatives. It also deletes or regenerates the tickets of an existing package.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Courses {
	using Xml;
	using Tickets;
	using Aggregation;

	public interface ICourseService {
		void CreateCourse(ICourseSourcesInfo sources, CourseInfo info,
			ITicketGenerator generator, string output);

		CourseInfo CreateCourse(ISelfContainedCourseSourcesInfo sources, string output);

		void DeleteTicket(string path, Guid ticketId);
		void DeleteAllTickets(string path);

		void GenerateTickets(string path, ITicketGenerator generator, IDictionary<Guid, double> topicsDistribution);

		CourseInfo GenerateTest(CourseBasedTest test, string output, AggregationTicketsGenerator generator);
		CourseInfo GenerateTest(AggregatableNormativeTestFacade facade, string output, SimpleTicketGenerator generator);
	}
}
