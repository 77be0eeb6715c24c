using System;
using System.Linq.Expressions;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Service.Contract.SyncService.Attempts;
using JALNOTIX.Core.Data;

namespace Calvanex.Logic.Converters.Attempts
{
    public class GroupConverter : CachedEntityConverter<Attempt, string, CachedGroupSchema, int>
    {
        public GroupConverter(IRepositoryFactory repositoryFactory)
            : base(repositoryFactory)
        {
        }

        public override string ExtractKey(Attempt source)
        {
            if (source == null) {
                throw new ArgumentNullException("source");
            }

            // Every attempt without a group shares this one fixed key.
            if (source.Group == null) {
                return "Calvanex.Group.Null";
            }
            // The key covers the exam period and both text fields, for example
            // "Calvanex.Group.{begin}.{end}.Name.Description". The search filter compares only Name
            // and Description, so groups that differ only by period get separate keys but can find
            // the same stored row.
            return string.Format("Calvanex.Group.{0}.{1}.{2}.{3}", 
                source.Group.ExamPeriodBegin, source.Group.ExamPeriodEnd, source.Group.Name, source.Group.Description);
        }

        protected override Expression<Func<CachedGroupSchema, bool>> GetEntitySearchFilter(Attempt source)
        {
            // Nothing matches and CreateNewEntity returns null, so no group entity is built for a
            // missing group.
            if (source.Group == null) {
                return group => false;
            }
            return group => group.Name == source.Group.Name && group.Description == source.Group.Description;
        }

        protected override CachedGroupSchema CreateNewEntity(Attempt source)
        {
            if (source.Group == null) {
                return null;
            }

            return new CachedGroupSchema {
                Name = source.Group.Name,
                Description = source.Group.Description, 
                ExamPeriodBegin = source.Group.ExamPeriodBegin,
                ExamPeriodEnd = source.Group.ExamPeriodEnd
            };
        }
    }
}
