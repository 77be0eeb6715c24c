using System.Collections.Generic;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The groups, inserted and updated in batches.
    /// </summary>
    public interface IDisconnectedGroupRepository
        : IDisconnectedEntityRepositoryWithInsert<Group>, IDisconnectedEntityRepositoryWithUpdate<Group>
    {
        /// <summary>
        /// All groups, each with its exam settings taken from the given map.
        /// </summary>
        ICollection<Group> GetAll(IDictionary<int, ExamSettings> examSettingsById);
    }
}
