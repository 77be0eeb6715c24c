namespace Calvanex.Archive.ViewModels
{
    /// <summary>
    /// What the attempt results action template (Shared/AttemptResultsActionTemplate_doT) may show.
    /// </summary>
    public class AttemptResultViewModel
    {
        public bool CanViewResults { get; set; }

        public bool KnowledgeControlReasonMonitoring { get; set; }
    }
}
