using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The security events to print.
    /// </summary>
    public class SecurityEventLogPrintViewModel
    {
        public IEnumerable<SecurityEvent> Events { get; set; }
    }
}
