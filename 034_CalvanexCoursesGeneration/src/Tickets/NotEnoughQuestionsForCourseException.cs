/*
 * Exception whose localized message is formatted with the given course names.
 */
using System;

using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Courses.Generation.Tickets
{
	public class NotEnoughQuestionsForCourseException: Exception
	{
		public NotEnoughQuestionsForCourseException(string courseNames)
			: base(string.Format(Messages.NotEnoughCourseQuestions, courseNames))
		{
		}
	}
}
