/*
 * Reads profession/briefing references by parameters or all at once, and inserts and updates them;
 * the interface combines the generic disconnected contracts and adds only the parameterless
 * GetAll.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories.Interfaces
{
    /// <summary>
    /// The DisconnectedProfessionBriefingReferecneRepository interface.
    /// </summary>
    public interface IDisconnectedProfessionBriefingReferenceRepository
        : IReadOnlyDisconnectedEntityRepositoryWithParams<ProfessionBriefingReference, ProfessionBriefingReferenceParams>,
          IDisconnectedEntityRepositoryWithInsert<ProfessionBriefingReference>,
          IDisconnectedEntityRepositoryWithUpdate<ProfessionBriefingReference>
    {
        ICollection<ProfessionBriefingReference> GetAll();
    }
}
