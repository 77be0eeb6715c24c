/*
 * Finds the cached group that matches a learning-center Group by name and description, or builds a
 * new unsaved one from the group's fields.
 */
using System;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public class CachedGroupFactory
    {
        private IRepositoryFactory _repoFactory;

        public CachedGroupFactory(IRepositoryFactory repoFactory)
        {
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            _repoFactory = repoFactory;
        }

        public CachedGroupSchema GetOrCreateCachedGroup(Group group)
        {
            // A null group gives null without touching the repository.
            if (group == null)
            {
                return null;
            }
            var groupRepo = _repoFactory.CreateFor<CachedGroupSchema, int>();

            var name = group.Name;
            var desc = group.Description;
            var start = group.ExamBeginDate;
            var end = group.ExamEndDate;

            // Matches on Name and Description only; an existing row is returned unchanged even if
            // the group's exam dates differ from its stored period.
            var cachedGroup = groupRepo.FirstOrDefault(g => g.Name == name && g.Description == desc);

            // A new group is not saved here and gets an empty Prefix.
            return cachedGroup ?? new CachedGroupSchema
            {
                Name = name,
                Prefix = string.Empty,
                Description = desc,
                ExamPeriodBegin = start,
                ExamPeriodEnd = end,
            };
        }
    }
}
