/*
 * Exam options for an LMS profile: navigation, answer shuffling, time-limit type and value, the
 * person responsible, and whether exam and preparation may run together.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.ValueObjects
{
    public class ExamSettings
    {
        public int Id { get; set; }

        public bool NavigationAllowed { get; set; }

        public bool ShuffleAnswers { get; set; }

        public ExamTimeLimit TimeLimitType { get; set; }

        public int? TimeLimit { get; set; }

        public string ResponsibleForExam { get; set; }

        public bool IsSimultaneousexamAndPreparationAllowed { get; set; }
    }
}
