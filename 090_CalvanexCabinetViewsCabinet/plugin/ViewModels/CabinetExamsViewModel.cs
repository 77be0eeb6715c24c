using System.Collections.Generic;
using Calvanex.Integration.Data;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/ExamsForSingle, ExamsForGroup, ExamsForAnonymous: the workers' scheduled and unscheduled
    /// exams and the address the exam site returns to.
    /// </summary>
    public class CabinetExamsViewModel : CabinetViewModelBase
    {
        public IEnumerable<CalvanexExamWorkerSchedule> Items { get; set; }

        public IEnumerable<CalvanexExamWorkerSchedule> UnscheduledItems { get; set; }

        public string RedirectUrl { get; set; }

        /// <summary>
        /// The label of an unscheduled exam's button: the one the buttons list gives unscheduled items.
        /// </summary>
        public string GetUnscheduledItemClassifier(CalvanexExamLink item)
        {
            return Calvanex.I18N.Briefing.Journal.UnscheduledBriefing;
        }
    }
}
