/*
 * Plain data holder for one test screen. It carries attempt and ticket identity, the current
 * cached question with the answers given, time-limit values, material and theme identifiers,
 * employee and course names, user-activity tracking settings, and node and client identifiers. It
 * has no behaviour; every property is a settable auto-property holding its type's default until
 * assigned.
 */
using System;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Web.Controllers.ViewModels
{
    public class TestViewModel
    {
        public Guid AttemptId { get; set; }

        public int TicketNumber { get; set; }
      
        /// <summary>
        /// Nullable, so it stays null when no profile is assigned, unlike the other integer
        /// properties, which default to 0.
        /// </summary>
        public int? ProfileId { get; set; }
        
        public bool NavigationAllowed { get; set; }

        public bool ShowStopOffer { get; set; }

        public bool ShowStopButton { get; set; }


        public CachedQuestion Question { get; set; }

        /// <summary>
        /// Null until assigned; an empty array and null are distinct values for consumers.
        /// </summary>
        public int[] GivenAnswers { get; set; }

        public int TimeLimit { get; set; }

        public string TimeLimitString { get; set; }

        public int TimeLimitType { get; set; }

        public int TimeLimitAll { get; set; }

        public int MaterialId { get; set; }

        /// <summary>
        /// Guid.Empty until assigned, as with AttemptId, ThemeId and ConcreteEmployeeId.
        /// </summary>
        public Guid MaterialUniqueId { get; set; }

        public int MaterialVersion { get; set; }

        public AttemptType AttemptType { get; set; }

        public Guid ThemeId { get; set; }

        public string ThemeName { get; set; }

        public string EmployeeName { get; set; }

        public string CourceName { get; set; }

        public Guid ConcreteEmployeeId { get; set; }

        public bool CourseHasTickets { get; set; }

        public bool EnableUserTracking { get; set; }

        public int MouseMovementIntervalSeconds { get; set; }

        public int UserActivityIntervalSeconds { get; set; }

        public int UserActivityTrackSource { get; set; }

        /// <summary>
        /// Kept separate from AttemptType, as a plain int, for the activity-tracking settings.
        /// </summary>
        public int AttemptType4UserActivityTrack { get; set; }

        public bool AllowHeatmaps { get; set; }

        public string NodeId { get; set; }

        public string ClientId { get; set; }

        public string ClientVersion { get; set; }
    }
}
