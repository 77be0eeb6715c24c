/*
 * Flat, non-persisted row for a worker's unscheduled briefing: worker details, the material, the
 * cause, the date and the period.
 */
using System;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class WorkerUnscheduledBriefing
    {
        public int WorkerId { get; set; }

        public string WorkerEmail { get; set; }

        public int BirthYear { get; set; }

        public string Number { get; set; }

        public string PrimaryProfession { get; set; }

        public string Subdivision { get; set; }

        /// <summary>
        /// MaterialId, MaterialUniqueId, MaterialName and AlternativeMaterialName identify the
        /// material taken.
        /// </summary>
        public int MaterialId { get; set; }

        public Guid MaterialUniqueId { get; set; }

        public string WorkerFullName { get; set; }

        public int SubdivisionId { get; set; }

        public int OrderInSubdivisionsStructure { get; set; }

        public string Cause { get; set; }

        /// <summary>
        /// MaterialType is a raw int here, while ExamResult holds it as a string.
        /// </summary>
        public int MaterialType { get; set; }

        public string MaterialName { get; set; }

        public string AlternativeMaterialName { get; set; }

        public DateTime ActualDate { get; set; }

        /// <summary>
        /// EntryId and Period are plain ints carried alongside the material.
        /// </summary>
        public int EntryId { get; set; }

        public int Period { get; set; }
    }
}
