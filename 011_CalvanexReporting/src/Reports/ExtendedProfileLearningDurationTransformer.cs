/*
 * Adds to each profile result in the report model the planned learning duration of its profile and
 * the time the employee actually spent on that profile's courses. Transform loads the results,
 * either from the model's "ProfileResults" value or from the repository according to the protocol
 * parameters. It looks up the referenced profiles in one query and fetches per-employee,
 * per-course activity time in batches. CreateExtendedResult then reads the lookup dictionaries
 * built in Transform for each row, and the extended copies replace the "ProfileResults" value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Services;
using JALNOTIX.Core;

namespace Calvanex.Reporting.Reports;

public class ExtendedProfileLearningDurationTransformer : IModelTransformer
{
    /// <summary>
    /// Returns the same model instance after overwriting its "ProfileResults" entry, so the
    /// original list of plain results is no longer reachable through the model.
    /// </summary>
    public OrlModel Transform(OrlModel model)
    {
        if (model == null)
        {
            throw new ArgumentNullException(nameof(model));
        }
        
        var profileResults = LoadProfileResults(model);
        
        if (profileResults.Count == 0)
        {
            // An empty extended list is stored even when nothing was found, so the key is present
            // after the transform.
            model.Values["ProfileResults"] = new List<ExtendedProfileResultSchema>();
            return model;
        }

        // Non-positive ids mean the result has no profile, and CreateExtendedResult treats those
        // rows as having no duration; Distinct keeps the id list passed to the query short.
        var profileIds = profileResults
            .Where(result => result.ConcreteProfileId > 0)
            .Select(result => result.ConcreteProfileId)
            .Distinct()
            .ToList();

        // The repository is not queried at all when no result references a profile.
        var profiles = profileIds.Count == 0
            ? new List<Profile>()
            : Repository.Of<Profile>().Where(profile => profileIds.Contains(profile.Id)).ToList();

        // The value is cast to double? to match the dictionary type CreateExtendedResult expects;
        // a profile missing from this map yields a null planned duration.
        var durationByProfileId = profiles.ToDictionary(
            profile => profile.Id,
            profile => (double?)profile.LearningDurationInHours);

        // A profile with null Courses gets an empty set, so its rows show "00:00:00" rather than
        // null as the actual duration.
        var courseIdsByProfileId = profiles.ToDictionary(
            profile => profile.Id,
            profile => profile.Courses != null
                ? profile.Courses.Select(course => course.MaterialId).ToHashSet()
                : new HashSet<Guid>());

        // Outer key is the employee id, inner key the course material id, value the summed time
        // spent.
        var timeByEmployeeAndCourse = LoadTimeByEmployeeAndCourse(profileResults);

        var extendedResults = profileResults
            .Select(result => CreateExtendedResult(
                result,
                durationByProfileId,
                courseIdsByProfileId,
                timeByEmployeeAndCourse))
            .ToList();

        model.Values["ProfileResults"] = extendedResults;

        return model;
    }

    private static List<ProfileResultSchema> LoadProfileResults(OrlModel model)
    {
        // Results already placed in the model by an earlier step are reused as is and no database
        // access happens.
        if (model.Values.TryGetValue("ProfileResults", out var rawValue) &&
            rawValue is IEnumerable<ProfileResultSchema> existingResults)
        {
            return existingResults.ToList();
        }

        var protocolParams = model.ProfilesProtocolModel;
        if (protocolParams == null)
        {
            throw new InvalidOperationException("ExtendedProfileLearningDurationTransformer может использоваться только для отчёта, содержащего ProfilesProtocolModel.");
        }
				
        // When not all entities are requested, only the listed ids are loaded one at a time; ids
        // that load as null are dropped, and a null id list yields an empty result.
        if (protocolParams.AllEntities == false)
        {
            var repository = Repository.Of<ProfileResultSchema, int>();
			return protocolParams.ProfileResults?.Select(id => repository.LoadById(id)).Where(result => result != null).ToList() ?? new List<ProfileResultSchema>();
        }
		
        // For all entities, a filter built from the model selects the rows, which are then ordered
        // by surname, name and third name joined with spaces.
        var dbSessionManager = new NativeDbConnectionBasedOnSessionManager();
        var profileResultSchemaRepository = new DisconnectedProfileResultSchemaRepository(dbSessionManager);
        var filter = FilterGeneratorService.GenerateProfileResultSchemaFilter(model);
        
        return profileResultSchemaRepository.GetAll(filter)
            .OrderBy(result => string.Join(" ", result.Employee.Surname, result.Employee.Name, result.Employee.ThirdName))
            .ToList();
    }

    private static Dictionary<Guid, Dictionary<Guid, TimeSpan>> LoadTimeByEmployeeAndCourse(IEnumerable<ProfileResultSchema> profileResults)
    {
        var result = new Dictionary<Guid, Dictionary<Guid, TimeSpan>>();
        
        // Ids are turned into strings because the activity request takes string employee ids;
        // empty Guids are skipped.
        var employeeIds = profileResults
            .Where(profileResult => profileResult.ConcreteEmployeeId != Guid.Empty)
            .Select(profileResult => profileResult.ConcreteEmployeeId.ToString())
            .Distinct()
            .ToList();

        if (employeeIds.Count == 0)
            return result;

        var userActivityService = new DefaultUserActivityService();
        
        // Employees are requested in chunks of 500: for 1,200 ids, the requests carry 500, 500 and
        // 200 ids.
        for (int i = 0; i < employeeIds.Count; i += 500)
        {
            var employeeChunk = employeeIds.Skip(i).Take(500).ToList();
            var request = new UserActivityReportRequest
            {
                EmployeeIds = employeeChunk
            };

            var activityResults = userActivityService.FetchUserActivityByCourses(request);
            // A chunk with no activity data is skipped, and its employees simply get no entry.
            if (activityResults == null)
            {
                continue;
            }

            foreach (var activity in activityResults)
            {
                var employeeId = activity.EmployeeId;
                if (employeeId == Guid.Empty)
                {
                    continue;
                }

                if (!result.TryGetValue(employeeId, out var byCourse))
                {
                    byCourse = new Dictionary<Guid, TimeSpan>();
                    result[employeeId] = byCourse;
                }

                // Several activity rows for the same employee and course are added together
                // instead of overwriting one another.
                if (byCourse.TryGetValue(activity.MaterialId, out var existingTime))
                {
                    byCourse[activity.MaterialId] = existingTime + activity.SpentTime;
                }
                else
                {
                    byCourse[activity.MaterialId] = activity.SpentTime;
                }
            }
        }
        return result;
    }

    private static ExtendedProfileResultSchema CreateExtendedResult(
        ProfileResultSchema source,
        IDictionary<int, double?> durationByProfileId,
        IDictionary<int, HashSet<Guid>> courseIdsByProfileId,
        IDictionary<Guid, Dictionary<Guid, TimeSpan>> timeByEmployeeAndCourse)
    {
        // Both duration fields stay null for rows without a positive profile id.
        var hasDuration = source.ConcreteProfileId > 0;
        double? learningDurationInHours = null;
        if (hasDuration && durationByProfileId.TryGetValue(source.ConcreteProfileId, out var profileDuration))
        {
            learningDurationInHours = profileDuration;
        }

        string actualLearningDurationInHours = null;
        if (hasDuration &&
            courseIdsByProfileId.TryGetValue(source.ConcreteProfileId, out var allowedCourseIds))
        {
            // A known profile with no recorded activity for the employee reports zero time, while
            // an unknown profile leaves the value null.
            actualLearningDurationInHours = "00:00:00";
            if (timeByEmployeeAndCourse.TryGetValue(source.ConcreteEmployeeId, out var byCourse))
            {
                // Only time on courses that belong to this profile is counted, so activity on
                // other courses does not inflate the figure.
                var ticks = byCourse
                    .Where(pair => allowedCourseIds.Contains(pair.Key))
                    .Sum(pair => pair.Value.Ticks);
                var profileTime = TimeSpan.FromTicks(ticks);
                // Hours are not wrapped at 24: for 27 h 5 min 9 s the text is "27:05:09", because
                // TotalHours is truncated to an int and used in full.
                actualLearningDurationInHours = $"{(int)profileTime.TotalHours:D2}:{profileTime.Minutes:D2}:{profileTime.Seconds:D2}";
            }
        }

        var reportResult = CopyProfileResult(source);
        reportResult.LearningDurationInHours = learningDurationInHours;
        reportResult.ActualLearningDurationInHours = actualLearningDurationInHours;

        return reportResult;
    }

    /// <summary>
    /// Property-by-property copy into the extended type; any property not listed here keeps its
    /// default value in the copy.
    /// </summary>
    private static ExtendedProfileResultSchema CopyProfileResult(ProfileResultSchema source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        var result = new ExtendedProfileResultSchema
        {
            Id = source.Id,
            ProfileMapped = source.ProfileMapped,
            EmployeeMapped = source.EmployeeMapped,
            GroupMapped = source.GroupMapped,
            AttemptsMapped = source.AttemptsMapped,
            AdditionalEventResultsMapped = source.AdditionalEventResultsMapped,
			
            Timestamp = source.Timestamp,
            NextDate = source.NextDate,
            DatePassed = source.DatePassed,
            PreviousDate = source.PreviousDate,
            IsTemporary = source.IsTemporary,
            IsDeleted = source.IsDeleted,
            IsClosed = source.IsClosed,
            ConcreteProfileId = source.ConcreteProfileId,
            ConcreteEmployeeId = source.ConcreteEmployeeId,
            KnowledgeControlReason = source.KnowledgeControlReason,
            ExamType = source.ExamType,
            ProtocolPath = source.ProtocolPath,
            ProtocolNumber = source.ProtocolNumber,
            LastResult4Course = source.LastResult4Course,
            NotApprovedByProctoring = source.NotApprovedByProctoring,
            AttemptsScores = source.AttemptsScores,
            ManualFinish = source.ManualFinish,
            IsPassed = source.IsPassed
        };

        return result;
    }
}
