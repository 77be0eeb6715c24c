using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.ShowIncident.ViewModels
{
    /// <summary>
    /// The document that ShowDocument/Index shows and the session's logins that confirm it.
    /// </summary>
    public class ShowDocumentViewModel
    {
        public int DocumentId { get; set; }

        public string DocumentName { get; set; }

        public int SessionId { get; set; }

        public IList<LoginResult> Logins { get; set; }
    }
}
