namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    using Calvanex.Domain.I18N;
    using System.ComponentModel.DataAnnotations;

    public enum AttemptType : int
    {
        Exam = 1,
        TrainingExam,
        ExpressTestOnTopic,
        ExpressTestOnCourse
    }
}
