/*
 * SCORM exam outcome. Unknown is zero, so unset values read as Unknown.
 */
namespace Calvanex.Domain.Exam.Scorm
{
    public enum ScormExamStatus
    {
        Unknown,
        Passed,
        Failed
    }
}
