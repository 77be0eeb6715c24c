/*
 * Numbers attempt kinds from 1: Exam=1, TrainingExam=2, ExpressTestOnTopic=3 and
 * ExpressTestOnCourse=4.
 */
namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    using System.ComponentModel.DataAnnotations;

    public enum AttemptType : int
    {
        Exam = 1,
        TrainingExam,
        ExpressTestOnTopic,
        ExpressTestOnCourse
    }
}
