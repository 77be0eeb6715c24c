/*
 * Exam readiness stages; Unknown is 0 and the others number on implicitly.
 */
namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    public enum ExamReadiness
    {
        Unknown = 0,
        PreliminaryRequired,
        PreliminaryNotRequired,
        PreliminaryDone,
        Full
    }
}
