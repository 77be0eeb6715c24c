/*
 * Holds one question with the learner's prepare state. OrmLitePrepareCourseStateProvider fills one
 * per question, copying text, help, image and answer settings from the topic's question and
 * numbering them from 1 in topic order.
 */
using System;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common.Content;
using Calvanex.Domain.Common.Prepare;
using Calvanex.Domain.Common.Questions;

namespace Calvanex.Domain.Catalogue.OrmLite.Content.Dto
{
	public class StatefulQuestionDto : IStatefulQuestion
	{
		public PrepareState State { get; set; }
		public Guid UniqueId { get; set; }
		public int Number { get; set; }
		public string Text { get; set; }
		public string Help { get; set; }
		public string QuestionMainImg { get; set; }
		public CourseAnswerType AnswerType { get; set; }
		public bool AllowMultiple { get; set; }
		public IAnswer[] Answers { get; set; }
	}
}
