/*
 * Finish kinds for profile results. Any is zero and the default.
 */
namespace Calvanex.Domain.Exam.ProfileResults
{
    public enum ProfileResultFinishType
    {
        Any,
        Manual,
        NotManual,
        ManualClose,
        NaturalFinish
    }
}
