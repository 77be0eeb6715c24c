/*
 * Holds one topic with the learner's prepare state and its content counts.
 * OrmLitePrepareCourseStateProvider builds these, numbering topics from 1 in provider order.
 */
using System;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common.Content;
using Calvanex.Domain.Common.Prepare;

namespace Calvanex.Domain.Catalogue.OrmLite.Content.Dto
{
	public class StatefulTopicDto : IStatefulTopic
	{
		public PrepareState State { get; set; }
		public Guid UniqueId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public int QuestionsCount { get; set; }
		public int DocumentsCount { get; set; }
		/// <summary>
		/// Sum of SCORM links, trainings flagged as references and the topic's interactive training
		/// modules.
		/// </summary>
		public int ScormsCount { get; set; }

		public int Number { get; set; }
	}
}
