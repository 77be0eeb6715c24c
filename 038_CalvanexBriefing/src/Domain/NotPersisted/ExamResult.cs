/*
 * Non-persisted row describing a worker's completed material: its name, type, date and unscheduled
 * cause.
 */
using System;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class ExamResult
    {
        public Worker Worker { get; set; }

        public string MaterialName { get; set; }

        public DateTime ActualDate { get; set; }

        public string UnscheduledBriefingCause { get; set; }

        public string MaterialType { get; set; }
    }
}
