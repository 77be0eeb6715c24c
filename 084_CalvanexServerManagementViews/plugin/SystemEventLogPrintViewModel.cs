using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The system events to print and the columns printed.
    /// </summary>
    public class SystemEventLogPrintViewModel
    {
        public IEnumerable<string> PrintColumns { get; set; }

        public IEnumerable<SystemEvent> SystemEvents { get; set; }
    }
}
