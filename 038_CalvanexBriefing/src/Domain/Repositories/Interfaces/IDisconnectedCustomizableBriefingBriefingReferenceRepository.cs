/*
 * Repository of links between customizable briefings and briefings. Through its base interfaces it
 * supports reading, reading with parameters, updating and inserting.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories.Interfaces
{
    /// <summary>
    /// The DisconnectedCustomizableBriefingBriefingRepository interface.
    /// </summary>
    public interface IDisconnectedCustomizableBriefingBriefingReferenceRepository
        : IReadOnlyDisconnectedEntityRepository<CustomizableBriefingBriefingReference>,
         IReadOnlyDisconnectedEntityRepositoryWithParams<CustomizableBriefingBriefingReference, CustomizableBriefingBriefingReferenceParams>,
         IDisconnectedEntityRepositoryWithUpdate<CustomizableBriefingBriefingReference>,
         IDisconnectedEntityRepositoryWithInsert<CustomizableBriefingBriefingReference>
    {
        /// <summary>
        /// Moves references from one briefing id to another.
        /// </summary>
        void UpdateBriefingId(int oldId, int newId);
        /// <summary>
        /// Bulk removal of references by briefing ids or by customizable briefing ids.
        /// </summary>
        void RemoveByBriefingsIds(List<int> ids);
        void RemoveByCustomizableBriefingsIds(List<int> ids);
    }
}
