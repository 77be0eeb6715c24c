/*
 * Exam availability states; only Unknown is pinned to 0 and the rest count up from it, so
 * inserting a member shifts every later value.
 */
namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public enum ExamAvailabilityStatus
    {
        Unknown = 0,
        No,
        Available,
        NotAvailable,
        PreliminaryExamAvailable,
        PreliminaryExamUnavailable,
        Passed,
        Unavailable,
        UnavailablePreliminaryExam,
        Unavailable_NextDate
    }
}
