/*
 * Returns the cached group record whose name and description match a group, taken from an
 * in-memory collection, or creates one and adds it, so repeated calls with equal values share one
 * record.
 */
namespace Calvanex.Domain.Exam.NHibernate.Factories.Implementations
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Calvanex.Domain.Exam.NHibernate.Schema;
    using Calvanex.Domain.LearningCenter.Entities;

    /// <summary>Interacting with data source</summary>
    public class DisconnectedCachedGroupFactory
    {
        /// <summary>Interacting with data source</summary>
        private readonly ICollection<CachedGroupSchema> _cachedGroupRepository;

        /// <summary>Initializes a new instance of the <see cref="DisconnectedCachedGroupFactory"/> class.</summary>
        /// <param name="cachedGroupRepository">Interacting with data source</param>
        public DisconnectedCachedGroupFactory(ICollection<CachedGroupSchema> cachedGroupRepository)
        {
            // A null collection throws here rather than at the first lookup.
            if (cachedGroupRepository == null)
            {
                throw new ArgumentNullException(nameof(cachedGroupRepository));
            }

            _cachedGroupRepository = cachedGroupRepository;
        }

        /// <summary>Create or update group</summary>
        /// <param name="group">New reference</param>
        /// <returns>Entity</returns>
        public CachedGroupSchema GetOrCreateCachedGroup(Group group)
        {
            // A null group gives null rather than an exception.
            if (group == null)
            {
                return null;
            }

            var name = group.Name;
            var description = group.Description;
            var examPeriodBegin = group.ExamBeginDate;
            var examPeriodEnd = group.ExamEndDate;

            // Only name and description are matched, not the exam period dates. A group with the
            // same name and description but other dates therefore gets the existing record, with
            // its stored dates unchanged.
            var cachedGroup = _cachedGroupRepository.FirstOrDefault(g => g.Name == name && g.Description == description);

            if (cachedGroup != null)
            {
                return cachedGroup;
            }

            // Prefix always starts as an empty string and Id at 0; the exam dates are copied only
            // here, when the record is created.
            cachedGroup = new CachedGroupSchema
                          {
                              Id = default(global::System.Int32),
                              Name = name,
                              Prefix = string.Empty,
                              Description = description, 
                              ExamPeriodBegin = examPeriodBegin,
                              ExamPeriodEnd = examPeriodEnd
                          };
            _cachedGroupRepository.Add(cachedGroup);
                
            return cachedGroup;
        }
    }
}
