/*
 * Gets or creates the CachedAdditionalEventSchema that corresponds to a given AdditionalEvent.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Factories
{
    public interface IDisconnectedCachedAdditionalEventFactory
    {
        CachedAdditionalEventSchema GetOrCreateAdditionalEvent(AdditionalEvent additionalEvent);
    }
}
