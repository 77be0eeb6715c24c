/*
 * Holds the ticket generation settings that GeneratorParser reads from XML: counts, course name,
 * source path and per-topic percentages. Topics starts as an empty list.
 */
using System.Collections.Generic;
using System.IO;

namespace Calvanex.Courses.Xml
{
	public class GeneratorDocument
	{
		public GeneratorDocument() {
			Topics = new List<Topic>();
		}

		public int TicketsAmount { get; set; }

		public int TicketSize { get; set; }

		public int ErrorCount { get; set; }

		public string CourseName { get; set; }

		public string Path { get; set; }

		public IList<Topic> Topics { get; set; }

		public class Topic
		{
		    public int Number { get; set; }
			public int Percent { get; set; }
		}
	}
}
