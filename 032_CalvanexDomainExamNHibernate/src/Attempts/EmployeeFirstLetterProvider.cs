/*
 * Lists the distinct upper-cased first characters of employee names among the attempts that match
 * a filter.
 */
namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    using Domain.Exam.Attempts;
    using NHibernate.Schema.Views;
    using JALNOTIX.Core; using JALNOTIX.Core.Data;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EmployeeFirstLetterProvider : IEmployeeFirstLetterProvider
    {
        private readonly IRepositoryFactory _repoFactory;

        public EmployeeFirstLetterProvider(IRepositoryFactory repoFactory)
        {
            // The factory is checked once here, so it is known to be set when the method runs.
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }

            this._repoFactory = repoFactory;
        }

        public IEnumerable<string> GetSurnameFirstLetters(AttemptsFilter filter)
        {
            var filterApplier = new AttemptsFilterApplier(filter);
            var flatRepo = _repoFactory.CreateFor<FlattenedResult, Guid>();
            var flatResult = filterApplier.ApplyTo(flatRepo);
            // For example, names "anna" and "Alex" both give "A", and it appears once; ToList runs
            // the query within this call.
            return flatResult.Select(a => a.EmployeeFullName.Substring(0, 1).ToUpper()).Distinct().ToList();
        }
    }
}
