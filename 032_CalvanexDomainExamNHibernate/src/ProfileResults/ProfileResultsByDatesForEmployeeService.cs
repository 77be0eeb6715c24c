/*
 * Builds the monitoring list of flattened profile results for one employee, optionally narrowed to
 * a date range. Both public methods fetch rows from the repository and pass them through
 * FilterProfileResult. That method drops closed or failed results, applies the date bounds, and
 * limits the list to directly assigned profiles when the employee does not inherit indirect ones.
 * GetProfileResultsWithTotalCount also counts courses for every fetched profile before filtering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.LearningCenter.NotPersisted;
using Calvanex.Domain.LearningCenter.Repositories;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using Calvanex.Domain.LearningCenter.Views;

namespace Calvanex.Domain.Exam.NHibernate.ProfileResults
{
    public static class ProfileResultsByDatesForEmployeeService
    {
        public static IEnumerable<MonitoringFlattenedProfileResult> GetProfileResults(
            PersonalPartitionFilter filter,
            DateTime? from,
            DateTime? to,
            Employee employee,
            Group employeeGroup,
            IFlattenedProfileResultRepository flattenedProfileResultRepository)
        {
            // The caller's filter is used as given, and all further narrowing happens in memory.
            IEnumerable<MonitoringFlattenedProfileResult>  flattenedProfileResults =  flattenedProfileResultRepository.GetAllBy(filter);

            return FilterProfileResult(flattenedProfileResults, from, to, employee, employeeGroup);
        }

        public static Tuple<IEnumerable<MonitoringFlattenedProfileResult>, int> GetProfileResultsWithTotalCount(
            DateTime? from,
            DateTime? to,
            Employee employee,
            Group employeeGroup,
            IFlattenedProfileResultRepository flattenedProfileResultRepository,
            IDisconnectedFlattenedProfileCourseRepository _disconnectedFlattenedProfileCourseRepository)
        {
            // Only the employee id is set, so every result of the employee is fetched.
            var filter = new PersonalPartitionFilter
            {
                EmployeeId = employee.Id
            };

            IEnumerable<MonitoringFlattenedProfileResult> flattenedProfileResults = flattenedProfileResultRepository.GetAllBy(filter);

            // Courses are counted from the distinct profile ids of the unfiltered results, so the
            // count ignores the date range. For example, three results over two profiles look up
            // courses for two ids.
            var courses = _disconnectedFlattenedProfileCourseRepository.GetAll(
                flattenedProfileResults
                .Select(p => p.ProfileId)
                .Distinct()
                .ToArray()).Count();

            flattenedProfileResults = FilterProfileResult(flattenedProfileResults, from, to, employee, employeeGroup);

            return new Tuple<IEnumerable<MonitoringFlattenedProfileResult>, int>(
                flattenedProfileResults,
                courses);
        }

        private static IEnumerable<MonitoringFlattenedProfileResult> FilterProfileResult(
            IEnumerable<MonitoringFlattenedProfileResult> flattenedProfileResults,
            DateTime? from,
            DateTime? to,
            Employee employee,
            Group employeeGroup)
        {
            // A result is kept unless it is closed while its preparation is always available. It
            // is also dropped when it allows closing with unsatisfactory results, has IsPassed
            // false and is not shifted. A null IsPassed passes this check.
            flattenedProfileResults = flattenedProfileResults
                .Where(pr =>
                (!pr.IsClosed || !pr.PrepareIsAlwaysAvailable) &&
                (!pr.AllowCloseWithUnsatisfactoryResults || pr.IsPassed != false || pr.Shifted));
            
            if (to.HasValue)
            {
                // The upper bound tests the early access date and the lower bound tests the next
                // date, so a result stays when the span between those dates overlaps the requested
                // range.
                flattenedProfileResults = flattenedProfileResults
                    .Where(pr => pr.ExamEarlyAccessDate <= to);
            }

            if (from.HasValue)
            {
                flattenedProfileResults = flattenedProfileResults
                    .Where(pr => pr.NextDate >= from.Value);
            }

            // employeeGroup is read only in the anonymous branch, where the group's profiles are
            // also allowed.
            if (employee.DoNotInheritIndirectProfiles)
            {
                if (employee.IsAnonymous)
                {
                    var employeeProfilesIds = employee.Profiles.Select(x => x.Id).ToList();
                    var groupProfilesIds = employeeGroup.Profiles.Select(x => x.Id).ToList();
                    // Only these branches materialize the list. Otherwise the returned sequence
                    // stays deferred and is evaluated again on each enumeration.
                    flattenedProfileResults = flattenedProfileResults
                        .Where(x => employeeProfilesIds.Contains(x.ProfileId) || groupProfilesIds.Contains(x.ProfileId)).ToList();
                }
                else
                {
                    var employeeProfilesIds = employee.Profiles.Select(x => x.Id).ToList();
                    flattenedProfileResults = flattenedProfileResults
                        .Where(x => employeeProfilesIds.Contains(x.ProfileId)).ToList();
                }
            }
            return flattenedProfileResults;
        }
    }
}
