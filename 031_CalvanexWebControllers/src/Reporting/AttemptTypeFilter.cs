/*
 * Attempt filter of three values; All is the default value, 0.
 */
namespace Calvanex.Web.Controllers.Reporting
{
    public enum AttemptTypeFilter
    {
        All,
        PreliminaryExam,
        Exam
    }
}
