/*
 * Carries a new internship from the Internship/New form; the profession arrives as ProfessionId,
 * where EditInternshipViewModel keeps it as text, and there is no Id field.
 */
using System;

namespace Calvanex.Internship.Models
{
    /// <summary>
    /// The internship that Internship/New adds.
    /// </summary>
    public class NewInternshipViewModel
    {
        public int WorkerId { get; set; }

        public int ProfessionId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int ShiftCount { get; set; }

        public int MentorId { get; set; }

        public string ResponsibleInstructors { get; set; }

        public DateTime ExamPlannedDate { get; set; }

        public bool Finished { get; set; }
    }
}
