/*
 * Filter, sort and range settings for a schedule report, together with the collected schedule
 * lines and partitions.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
    public class ScheduleModel
    {
        /// <summary>
        /// The two lists start empty so entries can be appended at once; AlternativeProfessionNames
        /// is not created and stays null until it is set.
        /// </summary>
        public ScheduleModel()
        {
            KnowledgeControlSchedule = new List<string>();
            SchedulePartitions = new List<SchedulePartition>();
        }

        public Dictionary<string, string> AlternativeProfessionNames { get; set; }
        public IList<string> KnowledgeControlSchedule { get; set; }
        public IList<SchedulePartition> SchedulePartitions { get; set; }
        public bool AllEntities { get; set; }
        public string FullName { get; set; }
        public string EmployeeCompany { get; set; }
        public string EmployeePlacement { get; set; }
        /// <summary>
        /// RangeBegin and RangeEnd are plain ints, so 0 stands for unset.
        /// </summary>
        public int RangeBegin { get; set; }
        public int RangeEnd { get; set; }
        public DateTime? DateBegin { get; set; }
        public DateTime? DateEnd { get; set; }
        public string GroupIdsString { get; set; }
        public string StudyFlowIdString { get; set; }
        public string EmployeeAppointmentIds { get; set; }
        public string ProfileName { get; set; }
        public string ProfileTags { get; set; }
        public string OrderBy { get; set; }
        /// <summary>
        /// These option fields are strings rather than bools, so callers must parse them, and null,
        /// empty and other text all reach the consumer as they are.
        /// </summary>
        public string OnlyUnscheduledProfiles { get; set; }
        public string DoNotInheritIndirectProfiles { get; set; }
        public string OnlyEmployeesWithAllPassedProfiles { get; set; }
        public string IncludeProfilesWithoutAnyPassed { get; set; }
        public string SortColumn { get; set; }
        public bool SortAsc { get; set; }
        public string SnilsValue { get; set; }
    }
}
