/*
 * Tracks user activity and fetches reports by course, by topic, aggregated over employees and
 * materials, and as totals.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public interface IUserActivityService
    {
        void Track(UserActivityTrackRequest trackRequest);
        ICollection<UserActivityByCoursesResult> FetchUserActivityByCourses(UserActivityReportRequest request);
        ICollection<UserActivityByTopicsResult> FetchUserActivityByTopics(UserActivityReportRequest request);
        ICollection<UserActivityLastVersionCoursesResult> FetchLastVersionCourses();
        ICollection<EmployeeAggregatedActivityByCoursesResult>
            FetchAggregatedUsersActivity(ICollection<Guid> EmployeeIds,
                ICollection<Guid> MaterialIds, string From, string To);
        /// <summary>
        /// Returns a total TimeSpan plus a map from Guid to TimeSpan. MaterialIds arrive as strings
        /// while the map keys are Guids, and the From and To bounds are passed as strings.
        /// </summary>
        Tuple<TimeSpan, Dictionary<Guid, TimeSpan>> FetchTotalUserActivityByCourses(Guid EmployeeId,
            ICollection<string> MaterialIds, string From, string To);
    }
}
