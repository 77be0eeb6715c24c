/*
 * Photo reasons: BeginExam (0) and EndExam (1).
 */
using Calvanex.Domain.Exam.Attempts;

namespace Calvanex.Domain.Exam {
    public enum PhotoReason {
        BeginExam,
        EndExam,
    }
}
