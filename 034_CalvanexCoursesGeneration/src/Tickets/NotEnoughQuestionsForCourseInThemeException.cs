/*
 * Exception whose localized message is formatted with the course names and then the theme name.
 */
using System;

using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Courses.Generation.Tickets
{
	public class NotEnoughQuestionsForCourseInThemeException: Exception
	{
		public NotEnoughQuestionsForCourseInThemeException(string courseNames, string themeName)
			: base(string.Format(Messages.NotEnoughQuestionsForCourseInThemeException, courseNames, themeName))
		{
		}
	}
}
