/*
 * Carries one course of a profile card as the home page's controller fills it; it holds values
 * only.
 */
using System;
using Calvanex.Domain.Exam;

namespace Calvanex.Prepare.ViewModels.StHome.ProfileCard
{
    /// <summary>
    /// One course of a profile card: the course, the learner's progress in it and the tests it
    /// offers.
    /// </summary>
    public class ProfileCardItemViewModel
    {
        public int MaterialId { get; set; }

        public int ProfileId { get; set; }

        public ProfileExamType ProfileExamType { get; set; }

        public string CourseName { get; set; }

        public string CourseCode { get; set; }

        public string BranchName { get; set; }

        public string ExamAreaCode { get; set; }

        public string Icon { get; set; }

        public string ImageClassName { get; set; }

        /// <summary>
        /// IsPreliminaryExam and ExamAccess are strings, not flags, so the view gets the text as
        /// the controller set it.
        /// </summary>
        public string IsPreliminaryExam { get; set; }

        public string ExamAccess { get; set; }

        /// <summary>
        /// IsHaveProgress is set apart from Progress; nothing here makes it follow a non-zero
        /// Progress.
        /// </summary>
        public bool IsHaveProgress { get; set; }

        public int Progress { get; set; }

        /// <summary>
        /// StudyTimeAsString is not built from StudyTime here; a null StudyTime says nothing about
        /// the string.
        /// </summary>
        public TimeSpan? StudyTime { get; set; }

        public string StudyTimeAsString { get; set; }

        public bool IsSubscriptionExpired { get; set; }

        public bool IsTrainig { get; set; }

        public bool IsQuestionnaire { get; set; }

        public bool PreparationExamTestsAccess { get; set; }

        public int QuestionsCount { get; set; }

        public int TicketsCount { get; set; }
    }
}
