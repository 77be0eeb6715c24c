/*
 * Records one answered question in a test attempt: the question's id, text and JSON source info,
 * plus the chosen answers as AnswerReference children that SetAnswers rebuilds.
 */
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using ServiceStack.Text;

namespace Calvanex.Briefing.Domain.Entities
{
	public class GivenAnswer : Entity<int>
	{
		public GivenAnswer()
		{
			AnswerIds = new List<AnswerReference>();
		}

		public virtual Guid QuestionUniqueId { get; set; }
		public virtual string QuestionTextHash { get; set; }
		public virtual string QuestionText { get; set; }

		/// <summary>
		/// Содержит координаты вопроса.
		/// </summary>
		public virtual string InstructionReferenceInfo { get; set; }

		/// <summary>
		/// Сериализованные данные с информацией о вопросе
		/// </summary>
		public virtual string SerializedQuestion { get; set; }

		public virtual IList<AnswerReference> AnswerIds { get; protected set; }

		public virtual int AttemptNumber { get; set; }

		public virtual bool IsCorrect { get; set; }

		public virtual bool IsAnswered { get; set; }

		public virtual BriefingTestResult Result { get; set; }

		/// <summary>
		/// Old references are detached before clearing so none keeps pointing here. Each id is then
		/// paired with the content at the same index, or null; for example, ids [4,9] with content
		/// ["x"] give (4,"x") and (9,null).
		/// </summary>
		public virtual void SetAnswers(int[] ids, string[] content)
		{
			foreach (var answerReference in AnswerIds)
			{
				answerReference.GivenAnswer = null;
			}
			AnswerIds.Clear();
			for (var i = 0; i < ids.Length; i++)
			{
				AnswerIds.Add(new AnswerReference
				{
					AnswerId = ids[i],
					Content = content != null && i < content.Length ? content[i] : null,
					GivenAnswer = this
				});
			}
		}
	}
}
