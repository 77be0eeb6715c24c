/*
 * Holds what the exam result page shows and sends: the attempt, the employee, the course and
 * knowledge area, the outcome figures, the answers table data and the tracking settings.
 * ScormTestResultsViewModel extends it.
 */
using System;

namespace Calvanex.Exam.ViewModels
{
    /// <summary>
    /// The result of an exam attempt (Test/Result): the attempt, the employee, the course and the answers table.
    /// </summary>
    public class TestResultsViewModel
    {
        public Guid AttemptId { get; set; }

        public int AttemptType { get; set; }

        public Guid EmployeeId { get; set; }

        public string EmployeeFullName { get; set; }

        public string Company { get; set; }

        public string Job { get; set; }

        public Guid MaterialUniqueId { get; set; }

        public int MaterialVersion { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialFullName { get; set; }

        public string MaterialFullNameWithCode { get; set; }

        public bool IsQuestionnaire { get; set; }

        /// <summary>
        /// When this is null or whitespace, the result page uses KnowledgeAreaImage as a CSS class
        /// instead; otherwise it is used as a background-image URL.
        /// </summary>
        public string Icon { get; set; }

        public string KnowledgeAreaImage { get; set; }

        public string KnowledgeAreaName { get; set; }

        public string ExamAreaCode { get; set; }

        public int TicketNumber { get; set; }

        public DateTime StartTime { get; set; }

        public TimeSpan TimeSpent { get; set; }

        /// <summary>
        /// This is a string, so the result page prints it exactly as given.
        /// </summary>
        public string MaxErrorsCount { get; set; }

        public int ErrorsCount { get; set; }

        /// <summary>
        /// The result page shows Passed or NotPassed only when this is true; an unfinished attempt
        /// gets an empty result label.
        /// </summary>
        public bool Finished { get; set; }

        public bool Passed { get; set; }

        public object TableData { get; set; }

        public bool AllowHeatmaps { get; set; }

        public bool EnableUserTracking { get; set; }

        public int MouseMovementIntervalSeconds { get; set; }

        public int UserActivityIntervalSeconds { get; set; }

        public string NodeId { get; set; }

        public string ClientId { get; set; }

        public string ClientVersion { get; set; }
    }
}
