/*
 * Serves two sync operations. Finished attempts on commercial tests are paged out by finish time,
 * fetching one extra row to tell whether more remain, then mapped to contract DTOs through an
 * AutoMapper map. That map is registered once in the static constructor. A single employee has its
 * text fields screened by the stored-XSS barrier, is converted into domain data and committed, and
 * the reply says whether its id already existed.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Service.Contract.SyncService.Attempts;
using Calvanex.Service.Contract.SyncService.Employee;
using Calvanex.Service.Implementation.EntityMapping;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Security;
using JALNOTIX.Core.ServiceStack.Service;

using Employee = Calvanex.Service.Contract.SyncService.Employee.Employee;

namespace Calvanex.Service.Implementation.SyncService
{
    public class SyncService : DataServiceBase, ISyncAttempts, ISyncEmployee
    {
        /// <summary>
        /// Runs once before the type is first used, so the attempt map exists before any Mapper.Map
        /// call in Post.
        /// </summary>
        static SyncService()
        {
            MapCreator.CreateAttemptsMap();
        }

        public SyncService(IUnitOfWorkFactory unitOfWorkFactory, IRepositoryFactory repositoryFactory)
            : base(unitOfWorkFactory, repositoryFactory)
        { }
        
        public SyncFinishedAttemptsResponse Post(SyncFinishedAttempts request)
        {
            Log.InfoFormat("Received request for syncing maximum {0} attempts starting from {1}",
                           request.MaxCountToReturn, request.LastSyncAttemptFinishedTime);
            IList<ExamAttemptSchema> attempts;
            var hasMoreAttempts = GetFinishedAttempts(request.LastSyncAttemptFinishedTime, request.MaxCountToReturn, out attempts);
            var attemptDtos = Mapper.Map<IList<ExamAttemptSchema>, IList<Attempt>>(attempts);
            return new SyncFinishedAttemptsResponse { Attempts = attemptDtos, MoreItemsAvailable = hasMoreAttempts };
        }

        private bool GetFinishedAttempts(System.DateTime? lastSyncFinishedTime, int maxCount, out IList<ExamAttemptSchema> attempts)
        {
            using (UnitOfWork.Create())
            {
            	var attemptsQuery = RepositoryFactory.CreateFor<ExamAttemptSchema, System.Guid>()
            		.Where(a => a.IsFinished && a.TestMapped.IsCommercial);

                // Without a last sync time, paging starts from the earliest finished attempt.
                if (lastSyncFinishedTime.HasValue)
                	attemptsQuery = attemptsQuery.Where(a => a.FinishTime > lastSyncFinishedTime.Value);

                // Ordering by FinishTime and then Id keeps the page order stable when attempts
                // share a finish time. With maxCount 50, up to 51 rows are fetched; if 51 arrive,
                // hasMore is true and the extra row is dropped.
                attempts = attemptsQuery.OrderBy(a => a.FinishTime).ThenBy(a => a.Id).Take(maxCount + 1).ToList();
                var hasMore = attempts.Count > maxCount;

                attempts = attempts.Take(maxCount).ToList();
                return hasMore;
            }
        }

        public SyncEmployeeResponse Post(SyncEmployee request)
        {
            EnsureThatStoredXSSSecurityBarrierHasBeenPassed(request?.Employee);
            EmployeeSyncState state;
            using (var unitOfWork = UnitOfWork.Create())
            {
                using (var converter = new BatchEmployeeConverter(RepositoryFactory))
                {
                    // The existence check runs before conversion, so the state reflects the table
                    // as it was before this request. ConvertAll runs in either case.
                    state = RepositoryFactory.CreateFor<Calvanex.Domain.LearningCenter.Entities.Employee, System.Guid>()
                        .Any(e => e.Id == request.Employee.Id)
                        ? EmployeeSyncState.AlreadySynced
                        : EmployeeSyncState.Synced;

                    converter.ConvertAll(new[] {request.Employee});
                    // The commit happens inside the converter's using block, so the converter is
                    // disposed only after its changes are committed.
                    unitOfWork.Commit();
                }
            }

            return new SyncEmployeeResponse {Result = state};
        }

        /// <summary>
        /// Every text field of the contract employee passes through the barrier before anything is
        /// converted or stored; a null employee is skipped here.
        /// </summary>
        private static void EnsureThatStoredXSSSecurityBarrierHasBeenPassed(Employee employee)
        {
            if (employee == null)
                return;

            SecurityBarriers.StoredXSSSecurityBarrier(employee.Name);
            SecurityBarriers.StoredXSSSecurityBarrier(employee.Surname);
            SecurityBarriers.StoredXSSSecurityBarrier(employee.ThirdName);
            SecurityBarriers.StoredXSSSecurityBarrier(employee.Number);
            SecurityBarriers.StoredXSSSecurityBarrier(employee.Company);
            SecurityBarriers.StoredXSSSecurityBarrier(employee.Group);
        }
    }
}
