using System;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    /// <summary>
    /// Finds the cached additional event of an event by its name, or caches it (the NHibernate
    /// counterpart of DisconnectedCachedAdditionalEventFactory).
    /// </summary>
    public class CachedAdditionalEventFactory
    {
        private readonly IRepositoryFactory _repoFactory;

        public CachedAdditionalEventFactory(IRepositoryFactory repoFactory)
        {
            if (repoFactory == null) throw new ArgumentNullException("repoFactory");

            _repoFactory = repoFactory;
        }

        /// <summary>
        /// The cached event of the same name (the newest if several), else a new one saved. A null
        /// repository means the factory's own.
        /// </summary>
        public virtual CachedAdditionalEventSchema GetOrCreateAdditionalEvent(AdditionalEvent additionalEvent,
            IRepository<CachedAdditionalEventSchema, int> cachedAdditionalEventRepository)
        {
            if (additionalEvent == null) throw new ArgumentNullException("additionalEvent");

            var repository = cachedAdditionalEventRepository ?? _repoFactory.CreateFor<CachedAdditionalEventSchema, int>();
            var name = additionalEvent.Name;
            var cachedAdditionalEvent = repository.Where(e => e.Name == name).OrderByDescending(e => e.Id).FirstOrDefault();

            if (cachedAdditionalEvent == null)
            {
                cachedAdditionalEvent = new CachedAdditionalEventSchema { Name = name };
                repository.Save(cachedAdditionalEvent);
            }

            return cachedAdditionalEvent;
        }
    }
}
