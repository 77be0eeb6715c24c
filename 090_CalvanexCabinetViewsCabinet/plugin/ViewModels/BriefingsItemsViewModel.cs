using System.Collections.Generic;
using Calvanex.Briefing.UI;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/BriefingsItems: the briefings list's buttons, reloaded on the briefings page.
    /// </summary>
    public class BriefingsItemsViewModel
    {
        public int SessionId { get; set; }

        public IEnumerable<BriefingButtonItem> Items { get; set; }

        public IEnumerable<BriefingButtonItem> UnscheduledItems { get; set; }
    }
}
