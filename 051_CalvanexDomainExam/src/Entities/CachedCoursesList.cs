/*
 * Abstract snapshot of a course list for one employee, stamped with a time. Subclasses supply the
 * employee and the courses.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities
{
    /// <summary>
    /// Класс для хранения кешированного списка курсов
    /// </summary>
    public abstract class CachedCoursesList
    {
        public virtual DateTime Timestamp { get; set; }

        public virtual Guid ConcreteEmployeeId { get; set; }

        public abstract CachedEmployee Employee { get; }
        
        public abstract IEnumerable<CachedCourse> Courses { get; }
    }
}
