
/*
 * An exam attempt whose reported type is PreliminaryExam instead of Exam.
 */
namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class PreliminaryExamAttemptSchema : ExamAttemptSchema
    {
        public override AttemptType AttemptType => AttemptType.PreliminaryExam;
    }
}
