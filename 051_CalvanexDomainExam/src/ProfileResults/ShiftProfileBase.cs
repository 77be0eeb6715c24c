/*
 * Shift date data for one employee's profile and exam type, with no behavior.
 */
using System;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public class ShiftProfileBase
    {
        public DateTime ShiftDate { get; set; }
        public Guid EmployeeId { get; set; }
        public int ProfileId { get; set; }
        public ProfileExamType ExamType { get; set; }
    }
}
