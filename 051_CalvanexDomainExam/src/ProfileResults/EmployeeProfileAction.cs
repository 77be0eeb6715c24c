/*
 * Data about one employee's profile: ids, exam type as a number, additional-event ids, an exceeded
 * flag, a proctoring approval flag and attempt scores as text.
 */
using System;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public class EmployeeProfileAction
    {
        public Guid EmployeeId { get; set; }
        public int ProfileId { get; set; }
        public int ExamTypeNumber { get; set; }
        public int[] AdditionalEvents { get; set; }

        public bool IsExceeded { get; set; }

        public bool? NotApprovedByProctoring { get; set; }

        public string AttemptsScores { get; set; }
    }
}
