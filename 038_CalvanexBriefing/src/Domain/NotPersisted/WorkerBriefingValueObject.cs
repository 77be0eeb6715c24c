/*
 * Flat, non-persisted row joining a worker, a briefing and a profession, holding worker, briefing
 * and profession fields side by side.
 */
using System;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class WorkerBriefingValueObject
    {
        public int WorkerId { get; set; }

        public string WorkerName { get; set; }

        public string WorkerSecondName { get; set; }

        public string WorkerThirdName { get; set; }

        public int WorkerSubdivisionId { get; set; }

        public string WorkerSubdivisionName { get; set; }

        public string WorkerNumber { get; set; }

        /// <summary>
        /// WorkerBirthYear is a string here, whereas WorkerUnscheduledBriefing and FlattendWorker
        /// hold BirthYear as an int.
        /// </summary>
        public string WorkerBirthYear { get; set; }

        public string WorkerPrimaryProfession { get; set; }

        public DateTime WorkerCreateDate { get; set; }

        public string WorkerEmail { get; set; }

        public int BriefingId { get; set; }

        public string BriefingName { get; set; }

        public string BriefingCode { get; set; }

        public Guid BriefingUniqueId { get; set; }

        /// <summary>
        /// ProfessionId, ProfessionPeriod and the profession names describe the profession this row
        /// was matched through.
        /// </summary>
        public int ProfessionId { get; set; }

        public int ProfessionPeriod { get; set;}

        public string ProfessionName { get; set;}

        public string ProfessionAlternativeName { get; set;}

        public bool WorkerIsActive { get; set; }

        public bool BriefingIsActive { get; set; }

        /// <summary>
        /// Position of the worker's subdivision in the subdivision structure.
        /// </summary>
        public int OrderInSubdivisionsStructure { get; set; }

        public int WorkerWorkShiftId { get; set; }

        /// <summary>
        /// Uses CustomizableBriefingType, not the BriefingType enum used by
        /// FlattenedBriefingTestResult.
        /// </summary>
        public CustomizableBriefingType BriefingType { get; set; }

        public string BriefingAlternativeName { get; set; }
    }
}
