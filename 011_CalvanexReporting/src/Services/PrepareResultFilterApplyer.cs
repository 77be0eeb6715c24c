using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam;
using Calvanex.Domain.LearningCenter;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Reporting.Services
{
    /// <summary>
    /// Применение фильтра к IQueryable PrepareResult для отчетов (Протокол результатов подготовки (форма C30), Протокол результатов подготовки (форма С28))
    /// </summary>
    public class PrepareResultFilterApplyer : IApplyFilterWithPaging<IQueryable<PrepareResult>>
    {
        private readonly JALNOTIX.Core.Data.IRepository<Employee, Guid> _employeeRepository;
        private readonly PrepareResultsProtocolModel _filter;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="employeeRepository">Репозиторий сотрудников</param>
        /// <param name="filter">Параметры фильтрации</param>
        public PrepareResultFilterApplyer(JALNOTIX.Core.Data.IRepository<Employee, Guid> employeeRepository,
            PrepareResultsProtocolModel filter)
        {
            _employeeRepository = employeeRepository;
            _filter = filter;
        }

        /// <summary>
        /// Применить paging
        /// </summary>
        public IQueryable<PrepareResult> ApplyPaging(IQueryable<PrepareResult> query)
        {
            // RangeBegin is 1-based and inclusive, and values below 1 count as 1. RangeEnd is the
            // last row, so RangeBegin 11 and RangeEnd 20 skip 10 rows and take 10.
            int skip = _filter.RangeBegin >= 1 ? _filter.RangeBegin - 1 : 0;
            int take = (_filter.RangeEnd) - skip;
            // Skip and Take need a total order. EmployeeId separates employees with the same name,
            // and within one employee the newest result comes first.
            return query.OrderBy(x => x.EmployeeFullName).ThenBy(x => x.EmployeeId).ThenByDescending(x => x.LastTimestamp).Skip(skip).Take(take);
        }

        /// <summary>
        /// Применить фильтр к IQueryable PrepareResult для отчетов (Протокол результатов подготовки (форма C30), Протокол результатов подготовки (форма С28))
        /// </summary>
        /// <param name="query">Выборка</param>
        /// <exception cref="System.ArgumentNullException">query не должен быть null</exception>
        public IQueryable<PrepareResult> ApplyTo(IQueryable<PrepareResult> query)
        {
            if (query == null)
                throw new ArgumentNullException("query");

            //Список отдельных идентификаторов групп
            IList<int> groupIds = !string.IsNullOrWhiteSpace(_filter.GroupIds)
                ? _filter.GroupIds.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).Where(id => _filter.GroupIdsForUser == null || _filter.GroupIdsForUser.Contains(id)).ToList()
                : _filter.GroupIdsForUser;

            // Groups are restricted only when ids were requested or the user is limited to groups,
            // and only then are inactive employees dropped. A non-numeric part of GroupIds makes
            // int.Parse throw.
            var prepareResults = query
                .Join(_employeeRepository, pr => pr.EmployeeId, e => e.Id, (pr, e) => new { pr, e })
                .Where(obj => groupIds != null ? groupIds.Contains(obj.e.Group.Id) && obj.e.IsActive : true);

            //Список идентификаторов автошаблонов
            List<int> appointmentIds = string.IsNullOrWhiteSpace(_filter.AppointmentIds)
                ? new List<int>() : _filter.AppointmentIds.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();

            // если в фильтре есть идентификаторы автошаблонов
            if (appointmentIds.Count > 0)
            {
                // добавляем в фильтр идентификаторы сопрягаемых автошаблонов
                prepareResults = prepareResults.Where(obj => obj.e.Appointments.Any(a => a.IsActive && appointmentIds.Contains(a.Id)));
            }

            //Список идентификаторов потоков(подразделений)
            List<Guid> studyFlowIds = string.IsNullOrWhiteSpace(_filter.StudyFlowIds)
                ? new List<Guid>() : _filter.StudyFlowIds.Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();

            //если зарегистрировано ограничение на действия user-а по потокам, то
            if (_filter.StudyFlowIdsForUser != null && _filter.StudyFlowIdsForUser.Any())
            {
                // Requested flows are narrowed to those the user may see, and with none requested
                // all permitted flows are used. An empty intersection leaves the list empty, so no
                // flow matches the condition below.
                studyFlowIds = studyFlowIds.Any()
                    ? _filter.StudyFlowIdsForUser.Intersect(studyFlowIds).ToList()
                    : _filter.StudyFlowIdsForUser.ToList();
            }

            // если в фильтре есть идентификаторы сопрягаемых потоков (подразделений)
            if (studyFlowIds.Count > 0 || (_filter.StudyFlowIdsForUser != null && _filter.StudyFlowIdsForUser.Any()))
            {
                // добавляем в фильтр идентификаторы сопрягаемых потоков (подразделений)
                prepareResults = prepareResults.Where(obj => obj.e.StudyFlows.Any(st => studyFlowIds.Contains(st.Id)));
            }

            //Список сопрягаемых курсов
            if (!string.IsNullOrEmpty(_filter.CourseNameWithCode))
            {
                // Empty parts are kept, and each part must equal the whole CourseNameWithCode
                // value.
                string[] courses = _filter.CourseNameWithCode.Split(new[] { '#' });
                prepareResults = prepareResults.Where(obj => courses.Contains(obj.pr.CourseNameWithCode));
            }


            // Employee-based conditions end here, and the remaining filters use the result's own
            // fields.
            query = prepareResults.Select(obj => obj.pr);

            // This is a trimmed, case-insensitive substring match, as are the company and
            // placement filters below.
            if (!string.IsNullOrWhiteSpace(_filter.EmployeeFullName))
                query = query.Where(e => e.EmployeeFullName.Trim().ToLower().Contains(_filter.EmployeeFullName.Trim().ToLower()));

            // The value is passed as given, with no trimming or case folding.
            if (!string.IsNullOrWhiteSpace(_filter.ExamArea))
                query = query.Where(e => e.ExamAreas.Contains(_filter.ExamArea));

            if (!string.IsNullOrWhiteSpace(_filter.CompanyName))
                query = query.Where(e => e.EmployeeCompanyName.Trim().ToLower().Contains(_filter.CompanyName.Trim().ToLower()));

            if (!string.IsNullOrWhiteSpace(_filter.PlacementName))
                query = query.Where(e => e.EmployeePlacementName.Trim().ToLower().Contains(_filter.PlacementName.Trim().ToLower()));

            // IsNullOrEmpty lets a whitespace-only value through; it trims to an empty string,
            // which Contains matches.
            if (!string.IsNullOrEmpty(_filter.ProfileName))
                query = query.Where(e => e.ProfilesName.Trim().ToLower().Contains(_filter.ProfileName.Trim().ToLower()));

            if (!string.IsNullOrEmpty(_filter.SnilsValue))
                query = query.Where(e => e.Snils.Trim().ToLower().Contains(_filter.SnilsValue.Trim().ToLower()));

            // Only the date part is compared, so both bounds include the whole day.
            if (_filter.DateBegin.HasValue)
                query = query.Where(a => a.LastTimestamp.Date >= _filter.DateBegin.Value);

            if (_filter.DateEnd.HasValue)
                query = query.Where(a => a.LastTimestamp.Date <= _filter.DateEnd.Value);

            // When the flag is off, unscheduled and other results alike are kept.
            if (_filter.IsUnscheduled) query = query.Where(a => a.ProfileExamType == ProfileExamType.Unscheduled);

            return query;
        }
    }
}
