/*
 * Ticket generator that produces no tickets: every GenerateTickets overload returns an empty
 * sequence and GetInfo returns null. The generator document can still be opened from the path
 * given at construction.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALNOTIX.Core;

namespace Calvanex.Courses.Tickets
{
	public class SkipTicketGenerator : ITicketGenerator<CourseTopic, CourseQuestion, CourseTicket>, ITicketGenerator
	{
        string _path;

        public SkipTicketGenerator(string bgenPath)
        {
            _path = bgenPath;
        }

		/// <summary>
		/// Callers receive null here rather than an empty TicketsInfo and must handle that.
		/// </summary>
		public TicketsInfo GetInfo()
		{
			return null;
		}

        /// <summary>
        /// Returns null when no path was given or the file does not exist. Otherwise it returns a
        /// read-only, read-shared stream that the caller must dispose.
        /// </summary>
        public Stream OpenGeneratorDocument()
        {
            if (
                _path == null ||
                !File.Exists(_path)
            )
                return null;

            return File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

		IEnumerable<object> ITicketGenerator.GenerateTickets(IList<object> topics)
		{
			return Enumerable.Empty<object>();
		}

		IEnumerable<object> ITicketGenerator.GenerateTickets(IDictionary<IEnumerable<object>, double> distribution)
		{
			return Enumerable.Empty<object>();
		}

		public IEnumerable<CourseTicket> GenerateTickets(IList<CourseTopic> topics)
		{
			return Enumerable.Empty<CourseTicket>();
		}

		public IEnumerable<CourseTicket> GenerateTickets(IDictionary<IEnumerable<CourseQuestion>, double> distribution)
		{
			return Enumerable.Empty<CourseTicket>();
		}
	}
}
