/*
 * Holds two process-wide repositories in static fields, each of which may be assigned only once
 * and must be assigned before it is read. Reading an unset one, or assigning a second time, throws
 * InvalidOperationException.
 */
using Calvanex.Domain.Catalogue;
using System;
using Calvanex.Courses;

namespace Calvanex.Reporting
{
	public static class Dependencies
	{
		private static ICourseRepository _courseRepository;
		private static Calvanex.Core.IMaterialRepository<ICourseFacade> _courseFacadeRepository;

		public static ICourseRepository CourseRepository
		{
			get
			{
				if (_courseRepository == null) throw new InvalidOperationException("Dependencies.CourseRepository isn't set");

				return _courseRepository;
			}
			set
			{
				// The guard checks the current field, not the new value, so assigning null leaves
				// the slot empty and open for a later assignment.
				if (_courseRepository!=null) throw new InvalidOperationException("It's allowed only once to set Dependencies.CourseRepository");

				_courseRepository = value;
			}
		}

		public static Calvanex.Core.IMaterialRepository<ICourseFacade> CourseFacadeRepository
		{
			get
			{
				if (_courseFacadeRepository == null) throw new InvalidOperationException("Dependencies.CourseFacadeRepository isn't set");

				return _courseFacadeRepository;
			}
			set
			{
				if (_courseFacadeRepository != null) throw new InvalidOperationException("It's allowed only once to set Dependencies.CourseFacadeRepository");

				_courseFacadeRepository = value;
			}
		}

	}
}
