/*
 * Maps an attempt's ExamResponsible text to a cached responsible-person entity. The raw text
 * serves as the cache key and is matched against stored rows by exact FullName. When no row
 * matches, a new entity is created with that name as its only field.
 */
using System;
using System.Linq.Expressions;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Service.Contract.SyncService.Attempts;
using JALNOTIX.Core.Data;

namespace Calvanex.Logic.Converters.Attempts
{
    public class ExamResponsibleConverter : CachedEntityConverter<Attempt, string, CachedExamResponsibleSchema, int>
    {
        public ExamResponsibleConverter(IRepositoryFactory repositoryFactory)
            : base(repositoryFactory)
        {
        }

        public override string ExtractKey(Attempt source)
        {
            if (source == null) {
                throw new ArgumentNullException("source");
            }

            // The name itself is the key, so two attempts with the same responsible text share one
            // cached entity.
            return source.ExamResponsible;
        }

        protected override Expression<Func<CachedExamResponsibleSchema, bool>> GetEntitySearchFilter(Attempt source)
        {
            return responsible => responsible.FullName == source.ExamResponsible;
        }

        protected override CachedExamResponsibleSchema CreateNewEntity(Attempt source)
        {
            return new CachedExamResponsibleSchema {
                FullName = source.ExamResponsible
            };
        }
    }
}
