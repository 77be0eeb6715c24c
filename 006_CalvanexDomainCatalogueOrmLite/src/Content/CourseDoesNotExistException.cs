/*
 * Exception whose message is the localized course-does-not-exist text from the course I18N
 * resources.
 */
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class CourseDoesNotExistException : Exception
    {
        public CourseDoesNotExistException()
            : base(global::Calvanex.I18N.Courses.Courses.CourseDoesNotExist)
        { }
    }
}
