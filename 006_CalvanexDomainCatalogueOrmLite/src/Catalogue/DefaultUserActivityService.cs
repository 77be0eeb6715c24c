/*
 * Sends user activity data to the Calvanex.Stat service and fetches activity reports from it. Each
 * fetch posts or gets JSON at one endpoint and returns the response's Result collection. A null
 * response, an unsuccessful flag or an exception thrown during the call is logged and replaced by
 * a new empty list. Two methods first check the EnableUserTracking setting and skip the service
 * entirely when it is off. FetchTotalUserActivityByCourses builds on the by-courses report to
 * compute totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Core;
using Calvanex.Core.Web;
using ServiceStack.OrmLite;

using JALNOTIX.Core;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Properties;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    public class DefaultUserActivityService : IUserActivityService
    {
        private static readonly log4net.ILog _log = Log.CreateLogger("user-activity");

        /// <summary>
        /// Returns nothing, so a failed track shows up only in the log, and because the whole body
        /// is inside the try block, exceptions never reach the caller.
        /// </summary>
        public void Track(UserActivityTrackRequest trackRequest)
        {
            try
            {
                var response =
                    CalvanexHttpRequest.PostJson<UserActivityTrackRequest, UserActivityTrackResponse>(
                        CalvanexPaths.CalvanexUserActivityTrackUri, trackRequest);

                if (response == null)
                {
                    _log.Error("Unexpected error occurred while tracking user activity: Calvanex.Stat service is unavailable.");
                    return;
                }

                if (!response.IsSuccessful)
                {
                    _log.Error($"Unexpected error occurred while tracking user activity: [{response.Message}].");
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }

        /// <summary>
        /// Report of activity per course for the employees, materials and period in the request;
        /// the service's Result collection is returned as is.
        /// </summary>
        public ICollection<UserActivityByCoursesResult> FetchUserActivityByCourses(UserActivityReportRequest request)
        {
            try
            {
                var response =
                    CalvanexHttpRequest.PostJson<UserActivityReportRequest, UserActivityByCoursesResponse>(
                        CalvanexPaths.CalvanexUserActivityFetchByCoursesUri, request);

                if (response == null)
                {
                    _log.Error("Unexpected error occurred while tracking user activity: Calvanex.Stat service is unavailable.");
                    return new List<UserActivityByCoursesResult>();
                }

                if (!response.IsSuccessful)
                {
                    _log.Error($"Unexpected error occurred while tracking user activity: [{response.Message}].");
                    return new List<UserActivityByCoursesResult>();
                }

                return response.Result;
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                return new List<UserActivityByCoursesResult>();
            }
        }

        /// <summary>
        /// This overload takes a study-time request, posts it to the interval endpoint and yields
        /// study-time results instead.
        /// </summary>
        public ICollection<UserActivityCoursesStudyTimeResult> FetchUserActivityByCourses(UserActivityCoursesStudyTimeRequest request)
        {
            try
            {
                var response =
                    CalvanexHttpRequest.PostJson<UserActivityCoursesStudyTimeRequest, UserActivityCoursesStudyTimeResponse>(
                        CalvanexPaths.CalvanexUserActivityFetchByCoursesWithIntervalUri, request);

                if (response == null)
                {
                    _log.Error("Unexpected error occurred while tracking user activity: Calvanex.Stat service is unavailable.");
                    return new List<UserActivityCoursesStudyTimeResult>();
                }

                if (!response.IsSuccessful)
                {
                    _log.Error($"Unexpected error occurred while tracking user activity: [{response.Message}].");
                    return new List<UserActivityCoursesStudyTimeResult>();
                }

                return response.Result;
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                return new List<UserActivityCoursesStudyTimeResult>();
            }
        }



        /// <summary>
        /// Follows the same pattern as the by-courses report, against the topics endpoint.
        /// </summary>
        public ICollection<UserActivityByTopicsResult> FetchUserActivityByTopics(UserActivityReportRequest request)
        {
            try
            {
                var response =
                    CalvanexHttpRequest.PostJson<UserActivityReportRequest, UserActivityByTopicsResponse>(
                        CalvanexPaths.CalvanexUserActivityFetchByTopicsUri, request);

                if (response == null)
                {
                    _log.Error("Unexpected error occurred while tracking user activity: Calvanex.Stat service is unavailable.");
                    return new List<UserActivityByTopicsResult>();
                }

                if (!response.IsSuccessful)
                {
                    _log.Error($"Unexpected error occurred while tracking user activity: [{response.Message}].");
                    return new List<UserActivityByTopicsResult>();
                }

                return response.Result;
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                return new List<UserActivityByTopicsResult>();
            }
        }

        /// <summary>
        /// Uses GET with no request body, unlike the other reports.
        /// </summary>
        public ICollection<UserActivityLastVersionCoursesResult> FetchLastVersionCourses()
        {
            try
            {

                var response =
                    CalvanexHttpRequest.GetJson<UserActivityLastVersionCoursesResponse>(
                        CalvanexPaths.CalvanexUserLastVersionCoursesUri);

                if (response == null)
                {
                    _log.Error("Unexpected error occurred while tracking user activity: Calvanex.Stat service is unavailable.");
                    return new List<UserActivityLastVersionCoursesResult>();
                }

                // Here an unsuccessful flag is only logged and execution continues, so a non-null
                // Result is still returned alongside the logged error.
                if (!response.IsSuccessful)
                {
                    _log.Error($"Unexpected error occurred while tracking user activity: [{response.Message}].");
                }

                // This null check is what keeps a null collection from reaching callers, for both
                // successful and unsuccessful responses.
                if (response.Result == null)
                {
                    _log.Error("Unexpected error occurred while tracking user activity: Calvanex.Stat result is null.");
                    return new List<UserActivityLastVersionCoursesResult>();
                }
                return response.Result;
            }
            catch (Exception ex)
            {
                _log.Error(ex);

                return new List<UserActivityLastVersionCoursesResult>();
            }

        }

        /// <summary>
        /// Converts both id collections to their default Guid text form before building the
        /// request. This conversion happens outside the try block, so exceptions raised during it
        /// are not covered by the catch.
        /// </summary>
        public ICollection<EmployeeAggregatedActivityByCoursesResult> FetchAggregatedUsersActivity(ICollection<Guid> EmployeeId, ICollection<Guid> MaterialIds, string From, string To)
        {
            // With tracking disabled the service is never called and an empty list is returned.
            if (Settings.Default.EnableUserTracking)
            {
                var employeeIds = EmployeeId.Select(x => x.ToString()).ToList();
                var materialIds = MaterialIds.Select(x => x.ToString()).ToList();

                var request = new UserActivityReportRequest
                {
                    EmployeeIds = employeeIds,
                    MaterialIds = materialIds,
                    From = From,
                    To = To
                };
                try
                {
                    var response =
                        CalvanexHttpRequest.PostJson<UserActivityReportRequest, UserAggregatedActivityByCoursesResponse>(
                            CalvanexPaths.CalvanexUserAggregatedActivityFetchByCoursesUri, request);

                    if (response == null)
                    {
                        _log.Error("Unexpected error occurred while tracking user activity: Calvanex.Stat service is unavailable.");
                        return new List<EmployeeAggregatedActivityByCoursesResult>();
                    }

                    if (!response.IsSuccessful)
                    {
                        _log.Error($"Unexpected error occurred while tracking user activity: [{response.Message}].");
                        return new List<EmployeeAggregatedActivityByCoursesResult>();
                    }


                    return response.Result;
                }
                catch (Exception ex)
                {
                    _log.Error(ex);

                    return new List<EmployeeAggregatedActivityByCoursesResult>();
                }
            }
            else
            {
                return new List<EmployeeAggregatedActivityByCoursesResult>();
            }

        }

        /// <summary>
        /// Returns a pair: the total time across all returned courses, summed after each course's
        /// time is truncated to whole seconds, and a map from material id to that course's
        /// untruncated time. With tracking disabled both parts stay at their defaults,
        /// TimeSpan.Zero and an empty dictionary.
        /// </summary>
        public Tuple<TimeSpan, Dictionary<Guid, TimeSpan>> FetchTotalUserActivityByCourses(Guid EmployeeId, ICollection<string> MaterialIds, string From, string To)
        {
            var spentTime = TimeSpan.Zero;
            var completeDurations = new Dictionary<Guid, TimeSpan>();

            if (Settings.Default.EnableUserTracking)
            {
                // The single employee is wrapped in a one-item list because the request takes a
                // collection of employee ids.
                var employeeId = new List<string>() { EmployeeId.ToString() };
                var request = new UserActivityReportRequest
                {
                    EmployeeIds = employeeId,
                    MaterialIds = MaterialIds,
                    From = From,
                    To = To
                };

                // Calls the overload that takes UserActivityReportRequest, so a service failure
                // yields an empty list and a zero total.
                var results = FetchUserActivityByCourses(request);

                foreach (var result in results)
                {
                    // Each item is truncated before it is added, so fractions never accumulate:
                    // 1.7 s and 2.6 s add up to 1 s + 2 s = 3 s, not 4.3 s.
                    spentTime += CutMilliseconds(result.SpentTime);
                }

                // ToDictionary throws if two results share a MaterialId, and this call is outside
                // any try block, so that exception reaches the caller.
                completeDurations = results.ToDictionary(e => e.MaterialId, e => e.SpentTime);
            }

            return Tuple.Create(spentTime, completeDurations);
        }

        /// <summary>
        /// Rebuilds the TimeSpan from days, hours, minutes and seconds, which drops everything
        /// below a second: 00:01:05.900 becomes 00:01:05.
        /// </summary>
        private TimeSpan CutMilliseconds(TimeSpan time)
        {
            return new TimeSpan(time.Days, time.Hours, time.Minutes, time.Seconds);
        }
    }
}
