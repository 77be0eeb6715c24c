using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Profile.ViewModels
{
    /// <summary>
    /// The settings form of ExamSettings/ExamSettingsForm: one exam settings set, its time limits and
    /// whether its proctoring block is shown.
    /// </summary>
    public class ExamSettingsFormViewModel
    {
        public ExamSettings ExamSettings { get; set; }

        public int? ExamTimeLimit { get; set; }

        public int? QuestionTimeLimit { get; set; }

        public bool AllowProctoring { get; set; }
    }
}
