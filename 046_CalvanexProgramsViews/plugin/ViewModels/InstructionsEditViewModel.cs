using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Programs.ViewModels
{
    /// <summary>
    /// Instructions/Index and Edit: the instruction the form shows and posts, its professions as a
    /// separated list and the separator the scripts split it by.
    /// </summary>
    public class InstructionsEditViewModel
    {
        public Instruction Instruction { get; set; }

        public string ProfessionsList { get; set; }

        public string ProfessionsListSeparator { get; set; }
    }
}
