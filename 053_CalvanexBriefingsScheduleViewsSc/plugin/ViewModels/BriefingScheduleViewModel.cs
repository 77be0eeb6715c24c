using System;
using System.Collections.Generic;

namespace Calvanex.BriefingsSchedule.ViewModels
{
    /// <summary>
    /// The periods of the briefings schedule, one tab each.
    /// </summary>
    public enum ActiveTab
    {
        NotPassed,
        CurrentMonth,
        EndOfQuarter,
        EndOfHalfYear,
        EndOfYear
    }

    /// <summary>
    /// Schedule/Index: the workers of a subdivision with the briefings of the chosen period.
    /// </summary>
    public class BriefingScheduleViewModel
    {
        public ActiveTab Period { get; set; }

        public int? SubdivisionId { get; set; }

        public IEnumerable<WorkerViewModel> Data { get; set; }
    }

    /// <summary>
    /// A worker of the schedule and the briefings due.
    /// </summary>
    public class WorkerViewModel
    {
        public int WorkerId { get; set; }

        public string FullName { get; set; }

        public string Professions { get; set; }

        public IEnumerable<BriefingEntryViewModel> Briefings { get; set; }
    }

    /// <summary>
    /// A briefing of a worker: when it was last passed and when it is next due.
    /// </summary>
    public class BriefingEntryViewModel
    {
        public string BriefingName { get; set; }

        public string BriefingType { get; set; }

        public DateTime? LastPassed { get; set; }

        public DateTime? NextBriefing { get; set; }
    }
}
