/*
 * Narrows a queryable of preparation monitoring rows by a filter model, then sorts and pages it.
 * ApplyTo adds case-insensitive substring filters on text fields and a date window. It then joins
 * each row to its employee and restricts by group, active appointment and study flow, combining
 * requested id lists with the lists allowed for the user. ApplyPaging applies a 1-based inclusive
 * range. ApplyTo writes trimmed, lowercased and end-of-day values back into the filter object it
 * shares with ApplyPaging.
 */
namespace Calvanex.Reporting.Services
{
	using Calvanex.Domain.Common;
	using Calvanex.Domain.Exam.Entities;
	using Calvanex.Domain.LearningCenter.Entities;
	using JALNOTIX.Core.Data;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;

	public class PreparationMonitoringFilterApplyer : IApplyFilterWithPaging<IQueryable<PreparationMonitoringResult>>
	{
		private readonly JALNOTIX.Core.Data.IRepository<Employee, Guid> _employeeRepository;
		private readonly PreparationMonitoringProtocolModel _filter;

		public PreparationMonitoringFilterApplyer(JALNOTIX.Core.Data.IRepository<Employee, Guid> employeeRepository, PreparationMonitoringProtocolModel filter)
		{
			this._employeeRepository = employeeRepository;
			this._filter = filter;
		}

		public IQueryable<PreparationMonitoringResult> ApplyPaging(IQueryable<PreparationMonitoringResult> query)
		{
			// RangeBegin is 1-based and RangeEnd inclusive: begin 11 and end 20 give skip 10, take
			// 10. Begin 0 or below counts as 1.
			int skip = _filter.RangeBegin >= 1 ? _filter.RangeBegin - 1 : 0;
			int take = _filter.RangeEnd - skip;

			// Id is the last sort key, so rows with equal name, employee and start date still keep
			// one fixed order across pages.
			return query
				.OrderBy(r => r.EmployeeFullName)
				.ThenBy(r => r.EmployeeId)
				.ThenByDescending(r => r.StartPreparationDate)
				.ThenBy(r => r.Id)
				.Skip(skip).Take(take);
		}

		public IQueryable<PreparationMonitoringResult> ApplyTo(IQueryable<PreparationMonitoringResult> query)
		{
			if (!string.IsNullOrWhiteSpace(_filter.EmployeeFullName))
			{
				_filter.EmployeeFullName = _filter.EmployeeFullName.Trim().ToLower();
				query = query.Where(r => r.EmployeeFullName.ToLower().Contains(_filter.EmployeeFullName));
			}
			if (!string.IsNullOrWhiteSpace(_filter.CompanyName))
			{
				_filter.CompanyName = _filter.CompanyName.Trim().ToLower();
				query = query.Where(r => r.CompanyName.ToLower().Contains(_filter.CompanyName));
			}
			if (!string.IsNullOrWhiteSpace(_filter.PlacementName))
			{
				_filter.PlacementName = _filter.PlacementName.Trim().ToLower();
				query = query.Where(r => r.PlacementName.ToLower().Contains(_filter.PlacementName));
			}
			if (!string.IsNullOrWhiteSpace(_filter.Number))
			{
				_filter.Number = _filter.Number.Trim().ToLower();
				query = query.Where(r => r.Number.ToLower().Contains(_filter.Number));
			}

			if (_filter.DateBegin != null)
				query = query.Where(r => r.StartPreparationDate >= _filter.DateBegin);
			// DateEnd is moved to 23:59:59 of its day so the whole end day counts. Rows with no
			// EndPreparationDate are excluded whenever an end date is given.
			if (_filter.DateEnd != null)
			{
				_filter.DateEnd = _filter.DateEnd.Value.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
				query = query.Where(r => (r.EndPreparationDate != null) && (r.EndPreparationDate.Value <= _filter.DateEnd.Value));
			}

			if (!string.IsNullOrEmpty(_filter.SnilsValue))
			{
				_filter.SnilsValue = _filter.SnilsValue.Trim().ToLower();
				query = query.Where(r => r.Snils.Trim().ToLower().Contains(_filter.SnilsValue));
			}

			// Ids are '#'-separated. An entry int.Parse cannot read throws a FormatException.
			var appointmentIds = !string.IsNullOrWhiteSpace(_filter.AppointmentIds)
				? _filter.AppointmentIds.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
				: new List<int>();

			// A null GroupIdsForUser means no group restriction. Otherwise only active employees
			// in those groups pass, and requested '_'-separated groups are intersected with it.
			// For example, allowed {1,2,3} and "2_5" give {2}.
			var groupIds = _filter.GroupIdsForUser;
			if (!string.IsNullOrWhiteSpace(_filter.GroupIds))
			{
				var requestedGroupIds = _filter.GroupIds.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
				groupIds = groupIds != null
					? groupIds.Intersect(requestedGroupIds).ToList()
					: requestedGroupIds;
			}

			// The inner join drops any row whose EmployeeId matches no employee.
			var set = (appointmentIds.Count <= 0)
				? query.Join(_employeeRepository, r => r.EmployeeId, e => e.Id, (pmr, e) => new { pmr, e })
					.Where(obj => groupIds != null
						? groupIds.Contains(obj.e.Group.Id) && obj.e.IsActive
						: true)
				: query.Join(_employeeRepository, r => r.EmployeeId, e => e.Id, (pmr, e) => new { pmr, e })
					.Where(obj => (groupIds != null
						? groupIds.Contains(obj.e.Group.Id) && obj.e.IsActive
						: true)
						&& obj.e.Appointments.Any((a) => a.IsActive && appointmentIds.Contains(a.Id)));
						
			var studyFlowIds = !string.IsNullOrWhiteSpace(_filter.StudyFlowIds)
				? _filter.StudyFlowIds.Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList()
				: new List<Guid>();

			// Requested flows are intersected with the user's allowed flows, or replaced by them
			// when none were requested.
			if (_filter.StudyFlowIdsForUser != null && _filter.StudyFlowIdsForUser.Any())
			{
				if (studyFlowIds.Any())
					studyFlowIds = _filter.StudyFlowIdsForUser.Intersect(studyFlowIds).ToList();
				else
					studyFlowIds = _filter.StudyFlowIdsForUser.ToList();
			}

			// When the user has allowed flows and the intersection is empty, no employee matches
			// and the result is empty, not unfiltered.
			if (studyFlowIds.Count > 0 || (_filter.StudyFlowIdsForUser != null && _filter.StudyFlowIdsForUser.Any()))
				set = set.Where(obj => obj.e.StudyFlows.Any(st => studyFlowIds.Contains(st.Id)));

			// Only the monitoring rows are returned, so ApplyPaging can sort them.
			return set.Select(obj => obj.pmr);
		}
	}
}
