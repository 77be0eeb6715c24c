using System.Collections.Generic;

namespace Calvanex.ShowIncident.ViewModels
{
    /// <summary>
    /// The incident's pages that ShowIncident/ShowPages shows, and the last one shown.
    /// </summary>
    public class ShowPagesViewModel
    {
        public int IncidentId { get; set; }

        public IList<int> PagesList { get; set; }

        public int LastId { get; set; }
    }
}
