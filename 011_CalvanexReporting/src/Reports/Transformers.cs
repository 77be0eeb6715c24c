/*
 * Turns a report request's raw parameters into the data a report shows. Each Transform copies
 * every entry of the incoming model into a new OrlModel. It then parses the StartDate and EndDate
 * strings and parses ActualGroups into numeric group ids, which are cut down to the groups the
 * user is allowed to see. The two activity transformers page through active, non-anonymous
 * employees in those groups, ask DefaultUserActivityService for their activity, and attach full
 * names. The attempt transformers instead pass a filter, built by the overridable GetFilter, to an
 * exam attempt repository.
 */
#region
using System;
using Calvanex.Domain.LearningCenter.Repositories.Implementations;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using Calvanex.Domain.Catalogue.OrmLite.Catalogue;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using Calvanex.Reporting.Services;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using ServiceStack;
using ServiceStack.Text;
using ServiceStack.Text.Jsv;
#endregion

namespace Calvanex.Reporting.Reports
{
	public class UserActivityByTopicsModelTransformer : IModelTransformer
	{
		public OrlModel Transform(OrlModel model)
		{
			var newModel = new OrlModel();
					
			//par
			foreach(var kvp in model.Values) newModel.Values.Add(kvp);

			// If StartDate is missing or fails to parse, this stays at DateTime.MinValue, and that
			// value still goes into the request's From string.
			DateTime startDate = default(DateTime);
			DateTime endDate = default(DateTime);

			if (newModel.Values.ContainsKey("StartDate")) { //StartDate

				// Expects a non-empty string array: another value type throws
				// InvalidCastException, and an empty array throws IndexOutOfRangeException.
				var varStartDate = (string[])newModel.Values["StartDate"];
				// The current culture is tried first and the invariant culture only if that fails.
				// For example, "03/04/2024" under a day-first culture means 3 April. If both
				// parses fail, the entry keeps its original string array.
				if (DateTime.TryParse(varStartDate[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out startDate)
					|| DateTime.TryParse(varStartDate[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out startDate))
				{
					newModel.Values["StartDate"] = startDate;
				}
			}

			if (newModel.Values.ContainsKey("EndDate")) {//EndDate

				var varEndDate = (string[])newModel.Values["EndDate"];
				if (DateTime.TryParse(varEndDate[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out endDate)
					|| DateTime.TryParse(varEndDate[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out endDate))
				{
					newModel.Values["EndDate"] = endDate.AddDays(1).AddTicks(-1);
				}
			}

			var groupIds = new List<Int32>();
			Int32 outGroupId;
			if (newModel.Values.ContainsKey("ActualGroups"))
			{
				// Uses the first entry that is not "0" and splits it on commas, e.g.
				// ["0","12,15,x"] gives [12,15], because "x" fails TryParse. If every entry is
				// "0", the empty string yields no ids.
				var actualGroupIdsParams = (((string[])newModel.Values["ActualGroups"]).FirstOrDefault(v => v != "0") ?? string.Empty).Split(',');
				foreach (var actualGroupIdsParam in actualGroupIdsParams)
				{
					if (Int32.TryParse(actualGroupIdsParam, out outGroupId)) groupIds.Add(outGroupId);
				}
			}
			
			// Keeps only requested groups that also appear in model.GroupIdsForUser.
			groupIds=FilterDataService.GetIntersectedIds(model.GroupIdsForUser, groupIds, false).ToList();

			var _employeeRepository = Repository.Of<Employee, Guid>();

			var _service = new DefaultUserActivityService();
			// Both dates are formatted with the current culture's default DateTime format.
			var _request = new UserActivityReportRequest { From = startDate.ToString(), To = endDate.ToString() };
			if (newModel.Values.ContainsKey("MaterialGuids"))
			{
				// A string[] passes this cast because arrays implement ICollection<string>. The
				// material filter is set only when at least one id is not blank; otherwise
				// MaterialIds is left unset.
				ICollection<string> materialIds = newModel.Values["MaterialGuids"] as ICollection<string>;
				if (materialIds != null && materialIds.Count>0 && materialIds.Any(c=>!string.IsNullOrWhiteSpace(c)))
				{
					_request.MaterialIds = materialIds;
				}
			}

			var employeeIds = new LinkedList<string>();
			var employees = new LinkedList<UserActivityByTopicsResult>();

			// Uses the same predicate as the page query below, so the loop bound matches the
			// number of rows that paging walks through.
			var count = _employeeRepository.Count(e => groupIds.Contains(e.Group.Id) && e.IsActive && !e.IsAnonymous);
			var sessionManager = new NativeDbConnectionBasedOnSessionManager();
			var fullNameRepo = new DisconnectedEmployeeFullnameRepository(sessionManager);
			// Pages of 100 employees: a count of 250 gives i = 0, 100, 200, and the last page
			// holds 50.
			for (int i = 0; i < count; i += 100)
			{
                // The full surname/name/given-name ordering keeps Skip/Take pages consistent
                // between queries. A null given name is treated as "".
                var q = _employeeRepository.Where(e => groupIds.Contains(e.Group.Id) && e.IsActive && !e.IsAnonymous)
					   .OrderBy(e => e.Surname.ToLower())
					   .ThenBy(e => e.Name.ToLower())
					   .ThenBy(e => e.GivenName != null ? e.GivenName.ToLower() : "")
					   .Skip(i)
					   .Take(100)
					   .Select(e => e.Id.ToString());

				foreach (var item in q) employeeIds.AddLast(item);

				if (!employeeIds.Any()) continue;

				// The request holds the same list object that is cleared at the end of each page,
				// so each service call sees only the current page's ids.
				_request.EmployeeIds = employeeIds;

				ICollection<UserActivityByTopicsResult> queryResult = _service.FetchUserActivityByTopics(_request);

				var guidEmployees = queryResult.Select(u => u.EmployeeId).Distinct().ToList();
				// Names are fetched only for employees that have activity rows. ToDictionary
				// throws if two records share an Id.
				var employeesFullName = fullNameRepo.GetAll(guidEmployees).ToDictionary(e => e.Id, e=> new  { e.FullName, e.PlacementName });

				// Rows with the same employee, material and topic are merged. The first row object
				// is kept and its SpentTime becomes the sum, e.g. 600 s and 1500 s give 2100 s.
				// All other fields come from that first row.
				List<UserActivityByTopicsResult> groupedExamAttempts = queryResult.GroupBy(e => new { e.EmployeeId, e.MaterialName, e.TopicName }).Select(
						g =>
						{
							var attempt = g.First();
							attempt.SpentTime = TimeSpan.FromSeconds(g.Sum(e => e.SpentTime.TotalSeconds));
							return attempt;
						}).ToList();

				foreach (var attempt in groupedExamAttempts)
				{
					// Rows whose employee has no full-name record are dropped from the report.
					if (employeesFullName.TryGetValue(attempt.EmployeeId, out var fullname))
					{
						attempt.EmployeeFullName = fullname.FullName;
						attempt.PlacementName = fullname.PlacementName;
						attempt.SpentTimeAsString = FormatSpentTimeAsHours(attempt.SpentTime);

						employees.AddLast(attempt);
					}
				}

				employeeIds.Clear();
			}

			newModel.Values["UserActivityByTopics"] = employees;

			return newModel;
		}
		/// <summary>
		/// Hours are not wrapped at 24, e.g. 27 h 5 min 3 s gives "27:05:03". D2 is a minimum
		/// width, so 100 hours prints three digits.
		/// </summary>
		private static string FormatSpentTimeAsHours(TimeSpan time)
		{
			var totalHours = (int)Math.Floor(time.TotalHours);
			return $"{totalHours:D2}:{time.Minutes:D2}:{time.Seconds:D2}";
		}
	}

	/// <summary>
	/// Follows the same flow as the topics transformer, but with pages of 500, no material filter,
	/// and no merging of rows.
	/// </summary>
	public class UserActivityByCoursesModelTransformer : IModelTransformer
	{
		public OrlModel Transform(OrlModel model)
		{
			var newModel = new OrlModel();

			//par
			foreach (var kvp in model.Values) newModel.Values.Add(kvp);

			DateTime startDate = default(DateTime);
			DateTime endDate = default(DateTime);

			if (newModel.Values.ContainsKey("StartDate")) { //StartDate

				var varStartDate = (string[])newModel.Values["StartDate"];
				if (DateTime.TryParse(varStartDate[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out startDate)
					|| DateTime.TryParse(varStartDate[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out startDate))
				{
					newModel.Values["StartDate"] = startDate;
				}
			}

			if (newModel.Values.ContainsKey("EndDate")) {//EndDate

				var varEndDate = (string[])newModel.Values["EndDate"];
				if (DateTime.TryParse(varEndDate[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out endDate)
					|| DateTime.TryParse(varEndDate[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out endDate))
				{
					newModel.Values["EndDate"] = endDate.AddDays(1).AddTicks(-1);
				}
			}

			var groupIds = new List<Int32>();
			Int32 outGroupId;
			if (newModel.Values.ContainsKey("ActualGroups"))
			{
				var actualGroupIdsParams = (((string[])newModel.Values["ActualGroups"]).FirstOrDefault(v => v != "0") ?? string.Empty).Split(',');
				foreach (var actualGroupIdsParam in actualGroupIdsParams)
				{
					if (Int32.TryParse(actualGroupIdsParam, out outGroupId)) groupIds.Add(outGroupId);
				}
			}

			groupIds = FilterDataService.GetIntersectedIds(model.GroupIdsForUser, groupIds, false).ToList();

			var _employeeRepository = Repository.Of<Employee, Guid>();

			var _service = new DefaultUserActivityService();
			var _request = new UserActivityReportRequest { From = startDate.ToString(), To = endDate.ToString() };

			var employeeIds = new LinkedList<string>();
			var employees = new LinkedList<UserActivityByCoursesResult>();

			var count = _employeeRepository.Count(e => groupIds.Contains(e.Group.Id) && e.IsActive && !e.IsAnonymous);
			var sessionManager = new NativeDbConnectionBasedOnSessionManager();
			var fullNameRepo = new DisconnectedEmployeeFullnameRepository(sessionManager);
			// Pages of 500 employees: a count of 1200 gives i = 0, 500, 1000.
			for (int i = 0; i < count; i += 500)
			{
				var q = _employeeRepository.Where(e => groupIds.Contains(e.Group.Id) && e.IsActive && !e.IsAnonymous)
					   .OrderBy(e => e.Surname.ToLower())
					   .ThenBy(e => e.Name.ToLower())
					   .ThenBy(e => e.GivenName != null ? e.GivenName.ToLower() : "")
					   .Skip(i)
					   .Take(500)
					   .Select(e => e.Id.ToString());

				foreach (var item in q) employeeIds.AddLast(item);

				if (!employeeIds.Any()) continue;

				_request.EmployeeIds = employeeIds;

				// Rows are kept exactly as the service returns them; unlike the topics report,
				// rows are not grouped or summed here.
				ICollection<UserActivityByCoursesResult> queryResult = _service.FetchUserActivityByCourses(_request);

				var guidEmployees = queryResult.Select(u => u.EmployeeId).Distinct().ToList();
				// Only the full name is kept per employee; this report has no placement column.
				var employeesFullName = fullNameRepo.GetAll(guidEmployees).ToDictionary(e => e.Id, e => e.FullName);

				foreach (var attempt in queryResult)
				{
					string fullname;
					if (employeesFullName.TryGetValue(attempt.EmployeeId, out fullname))
					{
						attempt.EmployeeFullName = fullname;
						attempt.SpentTimeAsString = FormatSpentTimeAsHours(attempt.SpentTime);

						employees.AddLast(attempt);
					}
				}

				employeeIds.Clear();
			}

			newModel.Values["UserActivityByCourses"] = employees;

			return newModel;
		}
		/// <summary>
		/// Joins in the order surname, name, third name and trims the ends, e.g. ("Ann", "Lee",
		/// null) gives "Lee Ann ", which trims to "Lee Ann". A null or empty middle part leaves a
		/// double space inside.
		/// </summary>
		private string GetFullName(string name, string surname, string thirdname)
		{
			return string.Join(" ", new string[] { surname, name, thirdname }).Trim();
		}
		private string FormatSpentTimeAsHours(TimeSpan time)
		{
			var totalHours = (int)Math.Floor(time.TotalHours);
			return $"{totalHours:D2}:{time.Minutes:D2}:{time.Seconds:D2}";
		}
	}

	public class AttemptActualGroupModelTransformer : IModelTransformer
	{	
		public OrlModel Transform(OrlModel model)
		{
			var newModel = new OrlModel();

			//par
			foreach(var kvp in model.Values) newModel.Values.Add(kvp);

			DateTime startDate = default(DateTime);
			DateTime endDate = default(DateTime);

			// OrderBy is reduced to its first string and only stored back in the output model;
			// this method makes no other use of it.
			if (newModel.Values.ContainsKey("OrderBy")) {//OrderBy

				var varOrderBy = (string[])newModel.Values["OrderBy"];
				newModel.Values["OrderBy"] = varOrderBy[0];
			}

			if (newModel.Values.ContainsKey("StartDate")) { //StartDate

				var varStartDate = (string[])newModel.Values["StartDate"];
				if (DateTime.TryParse(varStartDate[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out startDate)
					|| DateTime.TryParse(varStartDate[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out startDate))
				{
					newModel.Values["StartDate"] = startDate;
				}
			}

			if (newModel.Values.ContainsKey("EndDate")) {//EndDate

				var varEndDate = (string[])newModel.Values["EndDate"];
				if (DateTime.TryParse(varEndDate[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out endDate)
					|| DateTime.TryParse(varEndDate[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out endDate))
				{
					newModel.Values["EndDate"] = endDate.AddDays(1).AddTicks(-1);
				}
			}

			var groupIds = new List<Int32>();
			Int32 outGroupId;
			if (newModel.Values.ContainsKey("ActualGroups"))
			{
				var actualGroupIdsParams = (((string[])newModel.Values["ActualGroups"]).FirstOrDefault(v => v != "0") ?? string.Empty).Split(',');
				foreach (var actualGroupIdsParam in actualGroupIdsParams)
				{
					if (Int32.TryParse(actualGroupIdsParam, out outGroupId)) groupIds.Add(outGroupId);
				}
			}
			
			groupIds=FilterDataService.GetIntersectedIds(model.GroupIdsForUser, groupIds, false).ToList();

			// The repository is built over a fresh native connection manager on each call.
			var _repository = new DisconnectedExamAttemptSchemaRepositoryByGroups<ExamAttemptSchema>(new NativeDbConnectionBasedOnSessionManager());

			// The filter receives the local dates, so the end is midnight of the chosen day rather
			// than the extended value stored in the model.
			var filter = GetFilter(startDate, endDate, groupIds);
			// Results are stored under "Exam" next to the copied request parameters.
			newModel.Values["Exam"] = _repository.GetAll(filter);

			return newModel;
		}

		/// <summary>
		/// Subclasses override this to add conditions while keeping the same dates and groups.
		/// </summary>
		protected virtual ExamAttemptSchemaByGroupsRepositoryParams GetFilter(DateTime start, DateTime end, IList<Int32> groupIds)
		{
			return new ExamAttemptSchemaByGroupsRepositoryParams
			{
				StartDate = start,
				EndDate = end,
				GroupIds = groupIds
			};
		}
	}

	public class AttemptActualGroupOnlyFinishedModelTransformer : AttemptActualGroupModelTransformer
	{
		/// <summary>
		/// Identical to the base filter except for OnlyFinished = true; all other parameter
		/// handling is inherited from the base class.
		/// </summary>
		protected override ExamAttemptSchemaByGroupsRepositoryParams GetFilter(DateTime start, DateTime end, IList<Int32> groupIds)
		{
			return new ExamAttemptSchemaByGroupsRepositoryParams
			{
				StartDate = start,
				EndDate = end,
				GroupIds = groupIds,
				OnlyFinished = true
			};
		}
	}
}
