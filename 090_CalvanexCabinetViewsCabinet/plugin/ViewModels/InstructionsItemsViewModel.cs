using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/InstructionsItems: the instructions list's buttons, reloaded on the instructions page.
    /// </summary>
    public class InstructionsItemsViewModel
    {
        public int SessionId { get; set; }

        public IEnumerable<Instruction> Items { get; set; }
    }
}
