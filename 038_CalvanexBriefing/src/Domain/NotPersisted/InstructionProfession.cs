/*
 * Carries only a profession id for an instruction.
 */
namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class InstructionProfession
    {
        public int ProfessionId { get; set; }
    }
}
