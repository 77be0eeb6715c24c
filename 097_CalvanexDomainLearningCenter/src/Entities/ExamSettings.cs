using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// Exam settings shared by the groups and profiles that point at them.
    /// </summary>
    public class ExamSettings : Entity<int>
    {
        public virtual bool BlockExamFromDifferentWorkplaces { get; set; }

        public virtual bool IsSimultaneousExamAndPreparationAllowed { get; set; }

        public virtual string Name { get; set; }

        public virtual bool AllowNavigateQuestions { get; set; }

        public virtual bool RandomAnswersOrder { get; set; }

        /// <summary>
        /// The time limit value the attempt copies (its meaning set by ExamTimeRestriction).
        /// </summary>
        public virtual int? ExamTimeLimit { get; set; }

        public virtual Calvanex.Domain.LearningCenter.NotPersisted.ExamTimeLimit ExamTimeRestriction { get; set; }

        public virtual bool EnableProctoring { get; set; }

        public virtual string ProctoringSystemUrl { get; set; }

        public virtual string ProctoringResultApiUrl { get; set; }

        public virtual string ProctoringTags { get; set; }

        public virtual string ProctoringTemplate { get; set; }

        public virtual bool ExamPhotoFixation { get; set; }

        public virtual string ResponsibleForExam { get; set; }
}
}
