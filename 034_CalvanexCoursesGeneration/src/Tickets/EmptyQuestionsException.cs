/*
 * Exception whose message is the localized EmptyQuestions text.
 */
using System;

using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Courses.Generation.Tickets
{
	public class EmptyQuestionsException: Exception
	{
		public EmptyQuestionsException()
			: base(Messages.EmptyQuestions)
		{
		}
	}
}
