using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.ShowIncident.ViewModels
{
    /// <summary>
    /// The incident that ShowIncident/Index shows and the session's logins that confirm it.
    /// </summary>
    public class ShowIncidentViewModel
    {
        public int IncidentId { get; set; }

        public string IncidentName { get; set; }

        public int SessionId { get; set; }

        public IList<LoginResult> Logins { get; set; }
    }
}
