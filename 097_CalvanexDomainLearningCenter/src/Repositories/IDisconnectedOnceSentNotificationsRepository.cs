using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// Of the given results with a once-only notification, those whose notification is still to
    /// be sent.
    /// </summary>
    public interface IDisconnectedOnceSentNotificationsRepository
    {
        ICollection<MonitoringFlattenedProfileResult> GetAll(ICollection<MonitoringFlattenedProfileResult> profileResults);
    }
}
