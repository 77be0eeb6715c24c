/*
 * Attempt kinds numbered from 1: Exam and PreliminaryExam.
 */
namespace Calvanex.Domain.Exam.NHibernate.Events
{
    public enum AttemptType
    {
        Exam = 1,
        PreliminaryExam = 2
    }
}
