/*
 * Carries what the themes page of a course needs from its controller, with no logic of its own.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam;

namespace Calvanex.Prepare.ViewModels
{
    /// <summary>
    /// The themes page of a course: the course, its themes table, the tests it offers and the
    /// employee's tracking settings.
    /// </summary>
    public class ContentShowThemesViewModel
    {
        public Guid ConcreteEmployeeId { get; set; }

        public string EmployeeName { get; set; }

        public Dictionary<string, string> EmployeeAdditionalPropertiesMap { get; set; }

        public bool ViewSettingsForUser { get; set; }

        public int MaterialBranchId { get; set; }

        public int ProfileId { get; set; }

        public ProfileExamType ProfileExamType { get; set; }

        public int CourseId { get; set; }

        public int CourseVersion { get; set; }

        public string CourseFullName { get; set; }

        public bool CourseHasQuestions { get; set; }

        public bool CourseHasTickets { get; set; }

        public bool PreparationExamTestsAccess { get; set; }

        public bool IsQRcodeActive { get; set; }

        /// <summary>
        /// Typed as object, so the view receives whatever shape the controller puts here; nothing
        /// in this class checks it.
        /// </summary>
        public object TableData { get; set; }

        /// <summary>
        /// These seven tracking members are declared again, each separately, in
        /// ExamTestResultViewModel and StHomeIndexViewModel, with no shared base, so a change to
        /// one set needs the same change in the others.
        /// </summary>
        public bool AllowHeatmaps { get; set; }

        public bool EnableUserTracking { get; set; }

        public int MouseMovementIntervalSeconds { get; set; }

        public int UserActivityIntervalSeconds { get; set; }

        public Guid NodeId { get; set; }

        public string ClientId { get; set; }

        public string ClientVersion { get; set; }
    }
}
