using Calvanex.Domain.Exam;

namespace Calvanex.Archive.ViewModels
{
    /// <summary>
    /// What the attempt results action template (Shared/AttemptResultsActionTemplate_doT) may show, and
    /// which layout and control reason Shared/ProtocolInfo renders.
    /// </summary>
    public class AttemptResultViewModel
    {
        public bool CanViewResults { get; set; }

        public bool KnowledgeControlReasonMonitoring { get; set; }

        public bool OldTemplate { get; set; }

        public KnowledgeControlReason KnowledgeControlReason { get; set; }
    }
}
