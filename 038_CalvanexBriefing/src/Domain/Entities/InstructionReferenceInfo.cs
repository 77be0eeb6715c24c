/*
 * Instruction code with item numbers, tied to a briefing id and/or an instruction id. Either id
 * may be null.
 */
using System;

namespace Calvanex.Briefing.Domain.Entities
{
    public class InstructionReferenceInfo
    {
        public string InstructionCode { get; set; }
        public String[] InstructionItemNumbers { get; set; }
        public int? BriefingId { get; set; }
        public int? InstructionId { get; set; }
    }
}
