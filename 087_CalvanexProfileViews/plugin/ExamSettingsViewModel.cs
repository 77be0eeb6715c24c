using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Profile.ViewModels
{
    /// <summary>
    /// The exam settings page: every settings set (serialized for the page's script), the current one
    /// and its form's values, and the outcome of the last save.
    /// </summary>
    public class ExamSettingsViewModel
    {
        public string ExamSettingsString { get; set; }

        public int ExamSettingsId { get; set; }

        public ExamSettings ExamSettings { get; set; }

        public int? ExamTimeLimit { get; set; }

        public int? QuestionTimeLimit { get; set; }

        public bool AllowProctoring { get; set; }

        public bool? SaveSuccess { get; set; }

        public string Message { get; set; }
    }
}
