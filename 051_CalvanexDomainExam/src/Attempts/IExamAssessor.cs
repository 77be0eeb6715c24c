/*
 * Evaluates one attempt of any Attempt subtype and produces its ExamResult.
 */
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.Attempts
{
    public interface IExamAssessor
    {
        ExamResult Assess(Attempt attempt);
    }
}
