/*
 * Updates briefings and instructions through the repositories passed in. Each method returns a
 * dictionary mapping one briefing or instruction to another, and counts the new ones in its out
 * parameter.
 */
using System.Collections.Generic;

using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories.Interfaces;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain
{
    public interface IBriefingSchemaUpdater
    {
        IDictionary<Entities.Briefing, Entities.Briefing> UpdateBriefings(IRepository<Entities.Briefing, int> briefingRepository, IRepository<Instruction, int> instructionsRepo, IRepository<Profession, int> professionRepository, IDisconnectedProfessionBriefingReferenceRepository professionBriefingReferenceRepository, out int briefingsNew);

        IDictionary<Instruction, Instruction> UpdateInstructions(IRepository<Instruction, int> instructionsRepo, IRepository<Profession, int> professionRepo, out int instructionsNew);
    }
}
