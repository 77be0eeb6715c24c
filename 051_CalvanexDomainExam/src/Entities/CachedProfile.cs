/*
 * Abstract cached profile holding names, exam area, periodicity, two change timestamps, a
 * preliminary-exam flag and an optional final test id. Subclasses supply its courses and
 * additional events.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.Entities
{
    public abstract class CachedProfile
    {
        public virtual string Name { get; set; }

        public virtual string AlternativeName { get; set; }

        public virtual string ExamArea { get; set; }

        public virtual int Periodicity { get; set; }

        public virtual DateTime LastModified { get; set; }

        public virtual DateTime CourseLastReswitched { get; set; }

        public abstract IEnumerable<CachedCourse> Courses { get; }

        public abstract IEnumerable<CachedAdditionalEvent> AdditionalEvents { get; }
        
        public virtual bool IsPreliminaryExamRequired { get; set; }

        public virtual Guid? FinalTestId { get; set; }
    }
}
