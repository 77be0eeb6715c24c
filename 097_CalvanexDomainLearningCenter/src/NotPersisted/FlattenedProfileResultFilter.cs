/*
 * Holds the criteria for reading a partition of flattened profile results. PartitionParams pairs
 * it with the ordering parts, and the specific-date subclass adds one date. It has no logic of its
 * own.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.LearningCenter.NotPersisted
{
    /// <summary>
    /// The filter of a partition of flattened profile results (the schedule and the study flow
    /// packages read by it).
    /// </summary>
    public class FlattenedProfileResultFilter
    {
        public ICollection<Guid> EmployeeIds { get; set; }

        public string EmployeeFullName { get; set; }

        public string ProfileName { get; set; }

        public string CompanyName { get; set; }

        public string PlacementName { get; set; }

        /// <summary>
        /// Both ends of the date range are nullable, so either end can be left open.
        /// </summary>
        public DateTime? DateBegin { get; set; }

        public DateTime? DateEnd { get; set; }

        public string ProfileTags { get; set; }

        public ICollection<int> AppointmentIds { get; set; }

        public ICollection<int> GroupIds { get; set; }

        public ICollection<int> ProfileIds { get; set; }

        /// <summary>
        /// Offset and FetchSize are nullable, so a filter may carry paging or leave it unset.
        /// </summary>
        public int? Offset { get; set; }

        public int? FetchSize { get; set; }

        public ICollection<Guid> StudyFlowIds { get; set; }

        public bool DoNotInheritIndirectProfiles { get; set; }

        public bool OnlyUnscheduledProfiles { get; set; }

        public bool OnlyEmployeesWithAllPassedProfiles { get; set; }

        public string SnilsValue { get; set; }

        public bool IsAbsent { get; set; }
    }
}
