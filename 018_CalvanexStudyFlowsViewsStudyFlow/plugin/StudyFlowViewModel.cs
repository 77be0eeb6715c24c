/*
 * Holds a study flow's fields as plain settable properties with no logic of their own.
 */
using System;

namespace Calvanex.StudyFlows.ViewModels
{
    /// <summary>
    /// A study flow as the StudyFlow views show and edit it.
    /// </summary>
    public class StudyFlowViewModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable, like EndDate, DurationInHour and NumberOfMembers, so an unset value stays null
        /// instead of taking the type's default.
        /// </summary>
        public DateTime? BeginDate { get; set; }

        public DateTime? EndDate { get; set; }

        public bool ShiftingProfilesEnabled { get; set; }

        public bool ResetPrepareResultEnabled { get; set; }

        /// <summary>
        /// Free text, and nothing here checks its format.
        /// </summary>
        public string CloudUrl { get; set; }

        public string ResponsibleEmail { get; set; }

        public bool NotifyOnce { get; set; }

        public int? DurationInHour { get; set; }

        public string Location { get; set; }

        public int? NumberOfMembers { get; set; }
    }
}
