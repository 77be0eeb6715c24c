/*
 * Narrows a queryable of flattened attempt results to the rows that match an attempts filter. The
 * constructor stores the filter, and ApplyTo adds one Where clause for each criterion that is set,
 * so the provider can turn the whole chain into a single query. Most text criteria are
 * case-insensitive substring matches, done by lower-casing both sides. Group and study flow
 * criteria join against the employee repository and then project back to the result rows. End
 * dates are made exclusive by adding one day.
 */
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.NHibernate.Schema.Views;
using Calvanex.Domain.Exam;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Domain.Common;
using System;
using System.Linq;
using System.Linq.Expressions;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    internal class AttemptsFilterApplier : IApplyFilter<IQueryable<FlattenedResult>>
    {
        /// <summary>
        /// Most lambdas below read this field rather than copying its values, so the filter's
        /// values are read when the query is translated. The material-name list, the letter list
        /// and the day-shifted end dates are copied into locals while ApplyTo runs.
        /// </summary>
        private readonly AttemptsFilter _filter;
        public AttemptsFilterApplier(AttemptsFilter filter)
        {
            if (filter == null)
            {
                throw new ArgumentNullException("filter");
            }

            _filter = filter;
        }

        public IQueryable<FlattenedResult> ApplyTo(IQueryable<FlattenedResult> query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // The attempt type filter is the only one applied every time, so an empty AttemptTypes
            // collection matches no rows.
            query = query.Where(fr => _filter.AttemptTypes.Contains(fr.AttemptType));
            if (_filter.IsFinished.HasValue)
            {
                query = query.Where(fr => fr.IsFinished == _filter.IsFinished.Value);
            }

            if (!string.IsNullOrWhiteSpace(_filter.EmployeeFullName))
            {
                query = query.Where(fr => fr.EmployeeFullName.ToLower().Contains(_filter.EmployeeFullName.ToLower()));
            }

            if (!string.IsNullOrWhiteSpace(_filter.EmployeeCompany))
            {
                // Name mode does a substring match; any other mode needs the whole company name to
                // match, ignoring case.
                if (_filter.CompanyFilterType == CompanyFilterType.Name)
                {
                    query = query.Where(fr => fr.EmployeeCompanyName.ToLower().Contains(_filter.EmployeeCompany.ToLower()));
                }
                else
                {
                    query = query.Where(fr => fr.EmployeeCompanyName.ToLower().Equals(_filter.EmployeeCompany.ToLower()));
                }
            }

            if (!string.IsNullOrWhiteSpace(_filter.EmployeePlacement))
            {
                query = query.Where(fr => fr.EmployeePlacementName.ToLower().Contains(_filter.EmployeePlacement.ToLower()));
            }

            if (!string.IsNullOrWhiteSpace(_filter.MaterialFullName))
            {
                // The "#*#" separator turns the text into a list of exact names, so "A#*#B" gives
                // ["a","b"]. A row matches if its material name is one of them, or if it is a
                // course attempt and the code and name of any mapped course, joined by a space, is
                // one of them.
                if (_filter.MaterialFullName.Contains("#*#"))
                {
                    var materialFullNames = _filter.MaterialFullName.ToLower().Split("#*#");
                    query = query.Where(fr => materialFullNames.Contains(fr.MaterialFullName.ToLower()) || ((fr.AttemptType == AttemptType.Course) && fr.CachedProfile.CoursesMapped.Any(x => materialFullNames.Contains(x.Code.ToLower() + " " + x.Name.ToLower()))));
                }
                else
                {
                    // With one name, the same two checks use substring matching instead of exact
                    // list membership.
                    query = query.Where(fr => fr.MaterialFullName.ToLower().Contains(_filter.MaterialFullName.ToLower()) || ((fr.AttemptType == AttemptType.Course) && fr.CachedProfile.CoursesMapped.Any(x => (x.Code.ToLower() + " " + x.Name.ToLower()).Contains(_filter.MaterialFullName.ToLower()))));
                }
            }

            if (_filter.CourseIds != null && _filter.CourseIds.Any())
            {
                query = query.Where(fr => _filter.CourseIds.Contains(fr.CourseId));
            }


            if (!string.IsNullOrWhiteSpace(_filter.EmployeeNumber))
            {
                query = query.Where(fr => fr.EmployeeNumber.ToLower().Contains(_filter.EmployeeNumber.ToLower()));
            }

            // The "without" flag wins over any number text and keeps rows whose protocol number is
            // null or empty.
            if (_filter.WithoutProtocolNumber)
            {
                query = query.Where(fr => fr.LastProtocolNumber == null || fr.LastProtocolNumber == "");
            }
            else if (!string.IsNullOrWhiteSpace(_filter.LastProtocolNumber))
            {
                query = query.Where(fr => fr.LastProtocolNumber.ToLower().Contains(_filter.LastProtocolNumber.ToLower()));
            }

            if (_filter.WithoutRegistryNumber)
            {
                query = query.Where(fr => fr.RegistryNumber == null || fr.RegistryNumber == "");
            }
            else if (!string.IsNullOrWhiteSpace(_filter.RegistryNumber))
            {
                query = query.Where(fr => fr.RegistryNumber.ToLower().Contains(_filter.RegistryNumber.ToLower()));
            }

            // Unlike the other text criteria, this one is tested with IsNullOrEmpty, and the match
            // is case-sensitive.
            if (!string.IsNullOrEmpty(_filter.Snils))
            {
                query = query.Where(fr => fr.Snils.Contains(_filter.Snils));
            }

            var filterByGroup = _filter.GroupIds != null && _filter.GroupIds.Count > 0;
            // FirstOrDefault on an empty list gives Guid.Empty, so an empty list turns this filter
            // off. A list whose first item is Guid.Empty also turns it off.
            var filterByStudyFlow = _filter.StudyFlowIds != null && _filter.StudyFlowIds.FirstOrDefault().Equals(Guid.Empty) != true;

            if (filterByGroup || filterByStudyFlow)
            {
                // An inner join, so result rows with no matching employee are dropped whenever
                // either filter is active.
                var queryWithEmployee = query
                    .Join(JALNOTIX.Core.Data.Repository.Of<Employee, Guid>(),
                        fr => fr.EmployeeId, e => e.Id, (fr, e) => new { fr, e });

                if (filterByGroup)
                {
                    // Besides belonging to a selected group, the employee must also be active.
                    queryWithEmployee = queryWithEmployee.Where(r => _filter.GroupIds.Contains(r.e.Group.Id) && r.e.IsActive);
                }
                if (filterByStudyFlow)
                {
                    queryWithEmployee = queryWithEmployee.Where(obj => obj.e.StudyFlows.Any(st => _filter.StudyFlowIds.Contains(st.Id)));
                }
                // Projects the joined pairs back to the result rows so the remaining clauses work
                // on the same type.
                query = queryWithEmployee.Select(r => r.fr);

            }

            if (_filter.StartDateBegin != null)
            {
                query = query.Where(fr => fr.StartTime >= _filter.StartDateBegin);
            }

            if (_filter.StartDateEnd != null)
            {
                // Moving the end forward one day makes the end date inclusive: for a date-only end
                // of day D, the bound becomes before midnight of D+1.
                var dateEnd = _filter.StartDateEnd.Value.AddDays(1);
                query = query.Where(fr => fr.StartTime < dateEnd);
            }

            if (_filter.FinsishDateBegin != null)
            {
                query = query.Where(fr => fr.FinishTime >= _filter.FinsishDateBegin);
            }

            if (_filter.FinsishDateEnd != null)
            {
                var dateEnd = _filter.FinsishDateEnd.Value.AddDays(1);
                query = query.Where(fr => fr.FinishTime < dateEnd);
            }

            if (!string.IsNullOrWhiteSpace(_filter.SelectedLetters))
            {
                var lettersArray = _filter.SelectedLetters.Split(",");
                // Compares the upper-cased first letter of the full name against the
                // comma-separated letters. "A,B" gives ["A","B"], and because nothing is trimmed,
                // "A, B" gives ["A"," B"].
                query = query.Where(fr => lettersArray.Contains(fr.EmployeeFullName.Substring(0, 1).ToUpper()));
            }

            if (_filter.Passed.HasValue)
            {
                query = query.Where(fr => fr.IsPassed == _filter.Passed);
            }

            if (!string.IsNullOrWhiteSpace(_filter.ProctoringStatus))
            {
                // Only "approved", "notApproved" and "noData" are recognised; any other text adds
                // no clause.
                if (_filter.ProctoringStatus == "approved")
                {
                    query = query.Where(fr => fr.ProctoringStatus == true && fr.ProctoringStatus != null);
                }
                if (_filter.ProctoringStatus == "notApproved")
                {
                    query = query.Where(fr => fr.ProctoringStatus == false && fr.ProctoringStatus != null);
                }
                if (_filter.ProctoringStatus == "noData")
                {
                    query = query.Where(fr => fr.ProctoringStatus == null);
                }
            }

            if (!string.IsNullOrWhiteSpace(_filter.FullName))
            {
                query = query.Where(fr => fr.EmployeeFullName.ToLower().Contains(_filter.FullName.ToLower()));
            }

            if (_filter.ProfileIds != null && _filter.ProfileIds.Any())
            {
                // Compares against the value of ConcreteProfileId, which is nullable.
                query = query.Where(fr => _filter.ProfileIds.Contains(fr.ConcreteProfileId.Value));
            }

            if (_filter.EmployeeIds != null && _filter.EmployeeIds.Any())
            {
                query = query.Where(fr => _filter.EmployeeIds.Contains(fr.EmployeeId));
            }

            // A zero or negative ticket number is treated as no ticket filter.
            if (_filter.TicketNumber != null && _filter.TicketNumber > 0)
            {
                query = query.Where(fr => fr.TicketNumber == _filter.TicketNumber);
            }

            // Status values other than these three cases add no clause. Failed means not passed
            // and finished; NotPassed means there is no finish time, whatever IsPassed holds.
            switch (_filter.Status)
            {
                case StatusType.Passed:
                    query = query.Where(fr => fr.IsPassed);
                    break;

                case StatusType.Failed:
                    query = query.Where(fr => !fr.IsPassed && fr.FinishTime.HasValue);
                    break;

                case StatusType.NotPassed:
                    query = query.Where(fr => !fr.FinishTime.HasValue);
                    break;
            }

            // Returns the composed query without running it.
            return query;
        }
    }
}
