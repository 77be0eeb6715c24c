/*
 * Exception whose localized message names the topic. The extended form also formats in the topic's
 * question count and then the number of questions per ticket.
 */
using System;

using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Courses.Generation.Tickets
{
	public class NotEnoughTopicQuestionsException: Exception
	{
		public NotEnoughTopicQuestionsException(string topicName)
			: base(string.Format(Messages.NotEnoughTopicQuestions, topicName))
		{
		}

		public NotEnoughTopicQuestionsException(string topicName, int topicQuestionsCount, int questionsInTicket)
			: base(string.Format(Messages.NotEnoughTopicQuestionsExtended, topicName, topicQuestionsCount, questionsInTicket))
		{
		}
	}
}
