using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Courses;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
	/// <summary>
	/// Draws the questions of an attempt on a course generated from a tag: up to count questions,
	/// in random order, from the course files found by the tag (files that can't be loaded are
	/// skipped; a question found in several files is taken once).
	/// </summary>
	public static class VirtualCourseQuestionProvider
	{
		public static List<CourseQuestion> GetQuestions(int count, IEnumerable<string> paths,
			Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository)
		{
			var random = new Random();

			return paths
				.Distinct()
				.Select(facadeRepository.Load)
				.Where(facade => facade != null)
				.SelectMany(facade => facade.Questions)
				.GroupBy(question => question.Id)
				.Select(group => group.First())
				.OrderBy(question => random.Next())
				.Take(count)
				.ToList();
		}
	}
}
