/*
 * Flat, non-persisted row of one worker's result for one briefing. ActualDate is null when no date
 * is recorded.
 */
using System;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class FlattenedBriefingTestResult
    {
        public int WorkerId { get; set; }

        public int BriefingId { get; set; }

        public Guid BriefingUniqueId { get; set; }

        public string BriefingName { get; set; }

        public BriefingType BriefingType { get; set; }

        public string UnscheduledBriefingCause { get; set; }

        public bool IsPassed { get; set; }

        public DateTime? ActualDate { get; set; }
    }
}
