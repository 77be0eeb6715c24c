using System;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Which attempts the registry items are read for.
    /// </summary>
    public class AttemptRegistryItemFilter
    {
        public Guid[] AttemptIds { get; set; }
    }
}
