/*
 * Narrows a collection of exam attempt schemas by the criteria in an AttemptsProtocolModel and
 * returns one page of the result as a new list. Each criterion is applied only when its field is
 * set. The criteria are chained as LINQ Where clauses over one deferred enumerable, so nothing is
 * evaluated until the final ToList. Group and study-flow criteria first join the attempts to
 * learning-center employees from the repository. The paging window is applied last, after every
 * criterion.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using JALNOTIX.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Calvanex.Reporting.Orl
{
    public class ExamAttemptSchemaFilter : IApplyFilter<ICollection<ExamAttemptSchema>>
    {
        private readonly AttemptsProtocolModel _filter;

        public ExamAttemptSchemaFilter(AttemptsProtocolModel filter)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));

            _filter = filter;
        }

        public ICollection<ExamAttemptSchema> ApplyTo(ICollection<ExamAttemptSchema> query)
        {
            if (query == null) throw new ArgumentNullException(nameof(query));

            var res = query.AsEnumerable();

            // AttemptTypes is a '#'-separated list of DisconnectedAttemptType names, such as
            // "Ordinary#Prepare". Enum.Parse throws on any name that is not a member.
            var attemptTypes = (string.IsNullOrEmpty(_filter.AttemptTypes) ? new DisconnectedAttemptType[] { }
                                                                           : _filter.AttemptTypes.Split(new[] { "#" }).Select(x => (DisconnectedAttemptType)Enum.Parse(typeof(DisconnectedAttemptType), x)))
                                                                           .ToArray();


            // Maps the selected values onto AttemptType. Any selected value other than these three
            // adds nothing, so if none of the three is chosen, types stays empty and no type
            // filter is applied.
            var types = new List<AttemptType>();

            if (attemptTypes.Any())
            {
                if (attemptTypes.Contains(DisconnectedAttemptType.Ordinary)) types.Add(AttemptType.Ordinary);
                if (attemptTypes.Contains(DisconnectedAttemptType.Routing)) types.Add(AttemptType.Routing);
                if (attemptTypes.Contains(DisconnectedAttemptType.Prepare)) types.Add(AttemptType.Prepare);
            }
            else
            {
                // With no selection, all three types are allowed, so attempts of any other
                // AttemptType are still excluded.
                types = new List<AttemptType> { AttemptType.Ordinary, AttemptType.Routing, AttemptType.Prepare };
            }



            if (types.Any()) res = res.Where(a => types.Contains(a.AttemptTypeMapped));
            // This is a case-insensitive substring match against Employee.ToString(). The search
            // text is trimmed and the employee text is not.
            if (!string.IsNullOrEmpty(_filter.FullName)) res = res.Where(a => a.Employee.ToString().ToLower().Contains(_filter.FullName.Trim().ToLower()));
            if (!string.IsNullOrWhiteSpace(_filter.EmployeeCompany)) res = res.Where(a => a.Employee.Company != null &&
                                                                                !string.IsNullOrWhiteSpace(a.Employee.Company.Name) && a.Employee.Company.Name.ToLower().Contains(_filter.EmployeeCompany.Trim().ToLower()));

            // Code and name are joined by a space, so a search such as "AB 12" can match code "AB"
            // followed by a name beginning "12".
            if (!string.IsNullOrWhiteSpace(_filter.Material)) res = res.Where(a => (a.TestMapped.Code + " " + a.TestMapped.Name).ToLower().Contains(_filter.Material.Trim().ToLower()));

            // A list that holds only 0 or Guid.Empty entries counts as unset.
            var filterByGroups = _filter.GroupIds?.Any(g => g != 0) ?? false;
            var filterByStudyFlows = _filter.StudyFlowIds?.Any(s => s != Guid.Empty) ?? false;

            if (filterByGroups || filterByStudyFlows)
            {
                // This is an inner join on ConcreteEmployeeId. When it runs, an attempt with no
                // matching repository employee drops out even before the group or flow test.
                var attemptsWithEmployees = res.Join(Repository.Of<Domain.LearningCenter.Entities.Employee, Guid>(),
                                   r => r.ConcreteEmployeeId,
                                   e => e.Id,
                                   (r, e) => new { r, e });

                if (filterByGroups) attemptsWithEmployees = attemptsWithEmployees.Where(obj => _filter.GroupIds.Contains(obj.e.Group.Id));
                if (filterByStudyFlows) attemptsWithEmployees = attemptsWithEmployees.Where(obj => obj.e.StudyFlows.Any(st => _filter.StudyFlowIds.Contains(st.Id)));

                res = attemptsWithEmployees.Select(obj => obj.r);
            }

            if (!string.IsNullOrWhiteSpace(_filter.EmployeeNumber)) res = res.Where(a => a.Employee.Number != null && a.Employee.Number.ToLower().Contains(_filter.EmployeeNumber.Trim().ToLower()));
            if (!string.IsNullOrWhiteSpace(_filter.LastProtocolNumber)) res = res.Where(a => a.LastProtocolNumber != null && a.LastProtocolNumber.ToLower().Contains(_filter.LastProtocolNumber.Trim().ToLower()));
            // Unlike the other text filters, this match is case-sensitive and the search text is
            // not trimmed.
            if (!string.IsNullOrEmpty(_filter.RegistryNumber)) res = res.Where(a => a.RegistryNumber.Contains(_filter.RegistryNumber));

            if (_filter.DateBegin.HasValue) res = res.Where(a => a.StartTime >= _filter.DateBegin.Value);
            if (_filter.DateEnd.HasValue)
            {
                // DateEnd covers its whole day. A DateEnd at midnight of day D plus one day,
                // compared with <, keeps every start time up to midnight beginning day D+1.
                var dataEnd = _filter.DateEnd.Value.AddDays(1);

                res = res.Where(a => a.StartTime < dataEnd);
            }

            // Reads IsPassed by casting each remaining attempt to PrepareExamAttemptSchema.
            if (_filter.Passed.HasValue) res = res.Where(a => ((PrepareExamAttemptSchema)a).IsPassed == _filter.Passed.Value);

            if (_filter.RangeBegin.HasValue && _filter.RangeEnd.HasValue)
            {
                // The range is 1-based and inclusive. RangeBegin 11 and RangeEnd 20 give
                // Skip(10).Take(10), which returns the 11th through 20th matching attempts.
                var rangeCount = _filter.RangeEnd.Value - _filter.RangeBegin.Value + 1;

                res = res.Skip(_filter.RangeBegin.Value - 1).Take(rangeCount);
            }

            // All the deferred filters, the join and the paging run here.
            return res.ToList();
        }
    }
}
