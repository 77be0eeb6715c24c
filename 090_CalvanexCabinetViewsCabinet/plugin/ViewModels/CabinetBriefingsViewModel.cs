using System.Collections.Generic;
using Calvanex.Briefing.UI;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/Briefings: the worker's scheduled and unscheduled briefings.
    /// </summary>
    public class CabinetBriefingsViewModel : CabinetViewModelBase
    {
        public int WorkerId { get; set; }

        public bool ShowQRCode { get; set; }

        public IEnumerable<BriefingButtonItem> Items { get; set; }

        public IEnumerable<BriefingButtonItem> UnscheduledItems { get; set; }

        /// <summary>
        /// The label of an unscheduled briefing's button: the one the buttons list gives unscheduled items.
        /// </summary>
        public string GetUnscheduledItemClassifier(BriefingButtonItem item)
        {
            return Calvanex.I18N.Briefing.Journal.UnscheduledBriefing;
        }
    }
}
