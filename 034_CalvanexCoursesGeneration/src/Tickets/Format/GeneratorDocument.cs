/*
 * Plain data model of a ticket generator file: ticket count and size, allowed errors, course name,
 * source path, and per-topic shares with their tags.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue;

namespace Calvanex.Courses.Generation.Tickets.Format
{
	public class GeneratorDocument
	{
		public GeneratorDocument()
		{
			this.Topics = new List<Topic>();
			// Percentage shares stay the default when the parser finds no params element to
			// override them.
			this.TopicDistributionType = TopicDistributionType.PercentageRatio;
		}

		public int TicketsAmount { get; set; }

		public int TicketSize { get; set; }

		public int ErrorCount { get; set; }

		public string CourseName { get; set; }

		public string Path { get; set; }

		public IList<Topic> Topics { get; set; }

		public class Topic
		{
			public Topic()
			{
				this.Tags = new System.Collections.ObjectModel.Collection<string>();
			}
			public int Number { get; set; }
			public int Percent { get; set; }
			public ICollection<string> Tags { get; set; }
		}

		public TopicDistributionType TopicDistributionType { get; set; }
	}
}
