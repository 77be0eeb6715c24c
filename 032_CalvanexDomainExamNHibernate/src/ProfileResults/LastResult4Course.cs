/*
 * Plain data holder pairing a course Guid with a last-attempt DateTime, without validation.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    public class LastResult4Course
    {
        public Guid CourseId { get; set; }

        public DateTime LastAttemptTimeStamp { get; set; }
    }
}
