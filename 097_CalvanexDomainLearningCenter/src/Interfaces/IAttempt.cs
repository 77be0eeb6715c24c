/*
 * Describes one attempt by an employee on a course: its kind, start and finish times, finished and
 * passed flags, and the ticket taken, by Guid and number. Answers is get-only, so callers fill the
 * TestResult list rather than replace it.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.Interfaces
{
    using Calvanex.Courses;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.Domain.LearningCenter.NotPersisted;

    public interface IAttempt
    {
        Int32 Id { get; set; }
        IList<TestResult> Answers { get; }
        Boolean Finished { get; set; }
        Boolean Passed { get; set; }
        AttemptType AttemptType { get; set; }
        DateTime StartTime { get; set; }
        DateTime FinishTime { get; set; }
        Employee Employee { get; set; }
        Course Material { get; set; }
        Guid TicketId { get; set; }
        Int32 TicketNumber { get; set; }
    }
}
