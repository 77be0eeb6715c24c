using System;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Service.Contract.KnowledgeControl.Journal;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.ServiceStack.Service;

namespace Calvanex.Service.Implementation.KnowledgeControl.JournalService
{
    /// <summary>
    /// The journal of passed knowledge controls: profile results with a pass date that are neither
    /// temporary nor deleted, filtered by id, employee, position (the employee's appointments) and
    /// pass date; delete takes results out of the journal (marks them deleted).
    /// </summary>
    public class JournalService : DataServiceBase, IJournalService, IJournalDeleteService
    {
        public JournalService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        {
        }

        public JournalDataResponse Post(JournalData request)
        {
            using (UnitOfWork.Create())
            {
                var filter = request.Filter ?? new Filter();
                var employees = RepositoryFactory.CreateFor<Employee, Guid>();
                var results = RepositoryFactory.CreateFor<ProfileResultSchema, int>()
                    .Where(r => !r.IsDeleted && !r.IsTemporary && r.DatePassed != null);

                if (filter.ProfileResultIds != null)
                    results = results.Where(r => filter.ProfileResultIds.Contains(r.Id));
                if (filter.Employees != null)
                {
                    var known = employees.Where(e => filter.Employees.Contains(e.Id)).Select(e => e.Id).ToArray();
                    var unknown = filter.Employees.Except(known).ToArray();
                    if (unknown.Length > 0) throw new InvalidOperationException("Employee doesn't exist: " + string.Join(", ", unknown));
                    results = results.Where(r => filter.Employees.Contains(r.ConcreteEmployeeId));
                }
                if (filter.Positions != null)
                {
                    var holders = employees.Where(e => e.Appointments.Any(a => filter.Positions.Contains(a.Name))).Select(e => e.Id).ToArray();
                    results = results.Where(r => holders.Contains(r.ConcreteEmployeeId));
                }
                if (filter.FromDate != null) results = results.Where(r => r.DatePassed >= filter.FromDate);
                if (filter.ToDate != null) results = results.Where(r => r.DatePassed <= filter.ToDate);

                results = results.OrderBy(r => r.Id);
                if (request.Page != null && request.Page.PageSize != null)
                    results = results.Skip(Math.Max((request.Page.PageNumber ?? 1) - 1, 0) * request.Page.PageSize.Value).Take(request.Page.PageSize.Value);

                var passed = results.ToArray();
                var employeeIds = passed.Select(r => r.ConcreteEmployeeId).Distinct().ToArray();
                var profileIds = passed.Select(r => r.ConcreteProfileId).Distinct().ToArray();
                var names = employees.Where(e => employeeIds.Contains(e.Id)).ToDictionary(e => e.Id, e => e.ToString());
                var titles = RepositoryFactory.CreateFor<Profile, int>().Where(p => profileIds.Contains(p.Id)).ToDictionary(p => p.Id, p => p.Name);

                return new JournalDataResponse
                {
                    Records = passed.Select(r => new JournalRecord
                    {
                        ProfileResultId = r.Id,
                        Employee = new Contract.KnowledgeControl.Employee { Id = r.ConcreteEmployeeId, FullName = names.TryGetValue(r.ConcreteEmployeeId, out var name) ? name : null },
                        KnowledgeControlTitle = titles.TryGetValue(r.ConcreteProfileId, out var title) ? title : null,
                        DatePassed = r.DatePassed.Value,
                    }).ToArray()
                };
            }
        }

        public DeleteFromJournalResponse Post(DeleteFromJournal request)
        {
            using (var uow = UnitOfWork.Create())
            {
                var repository = RepositoryFactory.CreateFor<ProfileResultSchema, int>();
                var deletionResults = (request.ProfileResultIds ?? new int[0]).Select(id =>
                {
                    var result = repository.FirstOrDefault(r => r.Id == id && !r.IsDeleted);
                    if (result == null) return DeletionResult.NotFound;
                    result.IsDeleted = true;
                    return DeletionResult.Deleted;
                }).ToArray();
                uow.Commit();
                return new DeleteFromJournalResponse { DeletionResults = deletionResults };
            }
        }
    }
}
