using System;

namespace Calvanex.Archive.ViewModels
{
    /// <summary>
    /// Archive/Print: the attempt whose protocol the page loads and prints.
    /// </summary>
    public class ArchiveResultsViewModel
    {
        public Guid AttemptId { get; set; }
    }
}
