/*
 * A ticket generator that produces nothing. GetInfo returns null, and all four GenerateTickets
 * overloads, including the two explicit non-generic ones, return empty sequences. Its only working
 * member is OpenGeneratorDocument, which opens the constructor's file for shared reading, or
 * returns null when no path was given or the file is absent.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Calvanex.Courses.Generation.Tickets;
using Calvanex.Courses;

namespace Calvanex.Courses.Tickets
{
	public class SkipTicketGenerator: ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket>
	{
		private string _path;

		public SkipTicketGenerator(string bgenPath)
		{
			_path = bgenPath;
		}

		public TicketsInfo GetInfo()
		{
			return null;
		}

		public Stream OpenGeneratorDocument()
		{
			if(_path == null || !File.Exists(_path))
				return null;
			// The caller owns the returned stream and must dispose it.
			return File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.Read);
		}

		IEnumerable<object> ITicketGenerator.GenerateTickets(IList<object> topics, bool isQuestionnaire)
		{
			return Enumerable.Empty<object>();
		}

		IEnumerable<object> ITicketGenerator.GenerateTickets(IDictionary<IEnumerable<object>, double> distribution, bool isQuestionnaire)
		{
			return Enumerable.Empty<object>();
		}

		public IEnumerable<CourseTicket> GenerateTickets(IList<CourseTopic> topics, bool isQuestionnaire)
		{
			return Enumerable.Empty<CourseTicket>();
		}

		public IEnumerable<CourseTicket> GenerateTickets(IDictionary<IEnumerable<CourseQuestion>, Generation.Tickets.QuestionGroupInfo> distribution, bool isQuestionnaire)
		{
			return Enumerable.Empty<CourseTicket>();
		}
	}
}
