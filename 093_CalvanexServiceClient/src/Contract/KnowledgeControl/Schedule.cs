/*
 * Request and response shapes for two knowledge-control schedule queries, each paired with a count
 * query. The filter query sends a Filter plus an optional Page and gets back ScheduleRecords. The
 * per-employee query sends employee ids with date and profile limits and gets back each employee's
 * ScheduledExams. Each count request nests the very same listing request in Params, so a listing
 * and its count can be built from one request object.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Service.Contract.KnowledgeControl.Schedule.FilterSchedule
{
    /// <summary>
    /// POST api/knowledge-control/schedule/filter: the knowledge-control schedule by filter
    /// (061 ScheduleService, 093 ScheduleServiceClient, 057 CalvanexIntegrationService).
    /// </summary>
    public interface IFilterSchedule
    {
        FilterScheduleResponse Post(FilterSchedule request);
    }

    /// <summary>
    /// The number of schedule records a filter gives.
    /// </summary>
    public interface ICountFilterSchedule
    {
        CountFilterScheduleResponse Post(CountFilterSchedule request);
    }

    /// <summary>
    /// Criteria for the schedule filter. The arrays and nullable dates can each be left null, while
    /// the flag always has a value and defaults to false.
    /// </summary>
    public class Filter
    {
        public Guid[] Employees { get; set; }

        public string[] Positions { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public int[] Upcoming { get; set; }

        public int? Overdue { get; set; }

        public bool OnlyProfilesForEmailNotification { get; set; }
    }

    public class FilterSchedule
    {
        public Filter Filter { get; set; }

        public Page Page { get; set; }
    }

    public class ScheduleRecord
    {
        public Employee Employee { get; set; }

        public Profile Profile { get; set; }

        /// <summary>
        /// PreviousDate is nullable and NextDate is not, so a record can lack a previous date but
        /// always carries a next one.
        /// </summary>
        public DateTime? PreviousDate { get; set; }

        public DateTime NextDate { get; set; }

        public bool IsUnscheduled { get; set; }

        public bool IsClosedProfile { get; set; }
    }

    public class FilterScheduleResponse
    {
        public ScheduleRecord[] FilteredSchedule { get; set; }
    }

    public class CountFilterSchedule
    {
        /// <summary>
        /// The whole filter request, Page included, is nested here rather than copied field by
        /// field.
        /// </summary>
        public FilterSchedule Params { get; set; }
    }

    public class CountFilterScheduleResponse
    {
        public int Count { get; set; }
    }
}

namespace Calvanex.Service.Contract.KnowledgeControl.Schedule.ForEmployee
{
    /// <summary>
    /// POST api/knowledge-control/employees/schedule-for: the exams each employee may take now.
    /// </summary>
    public interface IKnowledgeControlForEmployees
    {
        KnowledgeControlForEmployeesResponse Post(GetKnowledgeControlForEmployees request);
    }

    /// <summary>
    /// POST api/knowledge-control/employees/count-schedule-for: how many such exams.
    /// </summary>
    public interface ICountKnowledgeControlForEmployees
    {
        CountKnowledgeControlForEmployeesResponse Post(CountKnowledgeControlForEmployees request);
    }

    public class GetKnowledgeControlForEmployees
    {
        public Guid[] Employees { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public string Referer { get; set; }

        public bool WithTicketsOnly { get; set; }

        public int[] ProfileIds { get; set; }

        public bool OnlyProfilesWithAllPassedPreparationAdditionalEvent { get; set; }
    }

    public class ScheduledExam
    {
        public string FullName { get; set; }

        public string TestUrl { get; set; }

        public string TestUrlRequestMethod { get; set; }

        public bool HasTickets { get; set; }

        public bool IsFinished { get; set; }

        public bool IsPassed { get; set; }

        public bool IsTraining { get; set; }

        public bool IsPreparationPassedTraining { get; set; }
    }

    public class KnowledgeControlForEmployeesResponse
    {
        /// <summary>
        /// Keyed by the KnowledgeControl Employee (Id and FullName), each mapped to the exams that
        /// employee has.
        /// </summary>
        public Dictionary<Employee, ScheduledExam[]> EmployeesHavingExams { get; set; }
    }

    public class CountKnowledgeControlForEmployees
    {
        /// <summary>
        /// Same nesting as CountFilterSchedule: the listing request is reused whole.
        /// </summary>
        public GetKnowledgeControlForEmployees Params { get; set; }
    }

    public class CountKnowledgeControlForEmployeesResponse
    {
        public int Count { get; set; }
    }
}
