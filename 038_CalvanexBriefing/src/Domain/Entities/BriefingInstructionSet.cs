/*
 * Persisted grouping of instructions under one briefing.
 */
using System.Collections.Generic;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Entities
{
    public class BriefingInstructionSet : Entity<int>
    {
        public BriefingInstructionSet()
        {
            // Starts with an empty set so instructions can be added without a null check.
            // Duplicates are dropped according to the instructions' equality.
            Instructions = new HashSet<Instruction>();
        }
        public virtual Briefing Briefing { get; set; }
        public virtual ICollection<Instruction> Instructions { get; set; }
    }
}
