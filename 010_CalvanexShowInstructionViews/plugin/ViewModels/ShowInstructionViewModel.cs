using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.ShowInstruction.ViewModels
{
    /// <summary>
    /// An instruction shown to the session's workers (ShowInstruction/Index, PdfView): the instruction,
    /// the anchor to open it at, the session's logins and where to return.
    /// </summary>
    public class ShowInstructionViewModel
    {
        public int SessionId { get; set; }

        public int InstructionId { get; set; }

        public string InstructionName { get; set; }

        public string Anchor { get; set; }

        public string PdfHeader { get; set; }

        public string Return { get; set; }

        public IList<LoginResult> Logins { get; set; }
    }
}
