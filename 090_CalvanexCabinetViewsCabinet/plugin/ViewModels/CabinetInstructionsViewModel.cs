using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/Instructions: the additional instructions of the session.
    /// </summary>
    public class CabinetInstructionsViewModel : CabinetViewModelBase
    {
        public IEnumerable<Instruction> Items { get; set; }
    }
}
