/*
 * Holds the instructions and briefings to update together with an AddToMap flag, and has no
 * behaviour of its own.
 */
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Core;

namespace Calvanex.Briefing.Domain
{
    internal class DataForUpdateInstruction
    {
        public List<Instruction> instructionsToUpdate { get; set; }

        public List<Entities.Briefing> briefings { get; set; }

        public bool AddToMap { get; set; }
    }
}
