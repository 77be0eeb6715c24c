using System;
using System.Collections.Generic;

namespace Calvanex.AdvertsSchedule.ViewModels
{
    /// <summary>
    /// The tabs of the adverts schedule.
    /// </summary>
    public enum ActiveTab
    {
        None,
        OrderDocuments,
        Incidents
    }

    /// <summary>
    /// Advert/Index: the adverts of the chosen tab and subdivision.
    /// </summary>
    public class AdvertScheduleViewModel
    {
        public ActiveTab? Period { get; set; }

        public int? SubdivisionId { get; set; }

        public IEnumerable<AdvertViewModel> Adverts { get; set; }
    }

    /// <summary>
    /// A row of the adverts schedule.
    /// </summary>
    public class AdvertViewModel
    {
        public string Name { get; set; }

        public string TypeName { get; set; }

        public int NotPassedYetWorkersCount { get; set; }

        public DateTime? PassUntil { get; set; }
    }
}
