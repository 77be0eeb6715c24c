using System;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Views
{
    /// <summary>
    /// One row of the scheduled briefings matrix: a worker, a briefing of the worker's profession
    /// and when it was and is next to be passed (read by DisconnectedWorkerScheduledBriefingRepository).
    /// </summary>
    public class BriefingMatrixView : IPeriodic
    {
        public Worker Worker { get; set; }

        public Entities.Briefing Briefing { get; set; }

        public Profession Profession { get; set; }

        public int ProfessionPeriod { get; set; }

        public string Cause { get; set; }

        public bool IsPassed { get; set; }

        public DateTime? NextDate { get; set; }

        public DateTime? LastPassed { get; set; }

        public bool UseStrictDate { get; set; }
    }
}
