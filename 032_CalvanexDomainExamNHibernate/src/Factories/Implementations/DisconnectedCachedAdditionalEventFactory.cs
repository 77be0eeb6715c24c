/*
 * Returns a cached additional-event record for a domain event. Any record in the supplied
 * collection with the same name is reused; otherwise a new one is created and added to that
 * collection, so repeated calls with one name share one record.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Factories.Implementations
{
    /// <summary>
    /// Фабрика для создания CachedAdditionalEvent из репозитория
    /// </summary>
    public class DisconnectedCachedAdditionalEventFactory : IDisconnectedCachedAdditionalEventFactory
    {
        private readonly ICollection<CachedAdditionalEventSchema> _cachedAdditionalEventRepository;

        public DisconnectedCachedAdditionalEventFactory(ICollection<CachedAdditionalEventSchema> cachedAdditionalEventRepository)
        {
            if (cachedAdditionalEventRepository == null)
            {
                throw new ArgumentNullException("cachedAdditionalEventRepository");
            }

            _cachedAdditionalEventRepository = cachedAdditionalEventRepository;
        }

        public CachedAdditionalEventSchema GetOrCreateAdditionalEvent(AdditionalEvent additionalEvent)
        {
            string name = additionalEvent.Name;
            // Matching uses the exact name only. If several records share a name, the first one in
            // the collection's enumeration order wins.
            CachedAdditionalEventSchema cachedAdditionalEvent = _cachedAdditionalEventRepository.FirstOrDefault(e => e.Name == name);

            if (cachedAdditionalEvent == null)
            {
                // New records start with Id 0. Adding them to the collection lets a later call for
                // the same name find this instance instead of creating another.
                cachedAdditionalEvent = new CachedAdditionalEventSchema
                {
                    Id = 0,
                    Name = name
                };
                _cachedAdditionalEventRepository.Add(cachedAdditionalEvent);
            }

            return cachedAdditionalEvent;
        }
    }
}
