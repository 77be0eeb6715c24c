/*
 * Repository of links between customizable briefings and instructions. Through its base interfaces
 * it supports reading, reading with parameters, updating and inserting.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories.Interfaces
{
    /// <summary>
    /// The DisconnectedCustomizableBriefingInstructionRepository interface.
    /// </summary>
    public interface IDisconnectedCustomizableBriefingInstructionReferenceRepository
        : IReadOnlyDisconnectedEntityRepository<CustomizableBriefingInstructionReference>,
          IReadOnlyDisconnectedEntityRepositoryWithParams<CustomizableBriefingInstructionReference, CustomizableBriefingInstructionReferenceParams>,
          IDisconnectedEntityRepositoryWithUpdate<CustomizableBriefingInstructionReference>,
          IDisconnectedEntityRepositoryWithInsert<CustomizableBriefingInstructionReference>
    {
        /// <summary>
        /// Moves references from one instruction id to another.
        /// </summary>
        void UpdateInstructionId(int oldId, int newId);
        /// <summary>
        /// Bulk removal of references by instruction ids or by customizable briefing ids.
        /// </summary>
        void RemoveByInstructionsIds(List<int> ids);
        void RemoveByCustomizableBriefingsIds(List<int> ids);
    }
}
