/*
 * Finds or creates cached exam-responsible records, matched by exact FullName. The instance method
 * persists a missing record through the optimistic-lock disconnected repository and reads it back.
 * The static overload only builds an unsaved instance for the caller to persist.
 */
using System.Diagnostics.Contracts;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Repositories;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public class CachedExamResponsibleFactory
    {
        private readonly IRepositoryFactory _repoFactory;

        private readonly IOptimisticLockDisconnectedCachedExamResponsibleSchemaRepository
            _optimisticLockDisconnectedCachedExamResponsibleSchemaRepository;

        public CachedExamResponsibleFactory(IRepositoryFactory repoFactory,
            IOptimisticLockDisconnectedCachedExamResponsibleSchemaRepository
                optimisticLockDisconnectedCachedExamResponsibleSchemaRepository)
        {
            _repoFactory = repoFactory;
            _optimisticLockDisconnectedCachedExamResponsibleSchemaRepository =
                optimisticLockDisconnectedCachedExamResponsibleSchemaRepository;
        }

        public CachedExamResponsibleSchema GetOrCreateResponsible(string examResponsible)
        {
            var repository = _repoFactory.CreateFor<CachedExamResponsibleSchema, int>();
            var responsible = repository.FirstOrDefault(r => r.FullName == examResponsible);
            if (responsible != null)
            {
                return responsible;
            }
            responsible = new CachedExamResponsibleSchema
            {
                FullName = examResponsible
            };
            // After the insert the record is read back by FullName, so the caller gets the
            // instance from the factory-made repository; this overload does not reject blank
            // names.
            _optimisticLockDisconnectedCachedExamResponsibleSchemaRepository.Insert(responsible);
            return repository.FirstOrDefault(r => r.FullName == examResponsible);
        }

        public static CachedExamResponsibleSchema GetOrCreateResponsible(
            IRepository<CachedExamResponsibleSchema, int> repository, string fullName)
        {
            // Null, empty or whitespace names give null instead of a record.
            if (string.IsNullOrWhiteSpace(fullName))
            {
                return null;
            }

            var existing = repository.FirstOrDefault(r => r.FullName == fullName);
            if (existing != null)
            {
                return existing;
            }

            // The new instance is not saved here, so the caller must persist it; two calls with
            // the same unsaved name return two separate objects.
            return new CachedExamResponsibleSchema
            {
                FullName = fullName
            };
        }
    }
}
