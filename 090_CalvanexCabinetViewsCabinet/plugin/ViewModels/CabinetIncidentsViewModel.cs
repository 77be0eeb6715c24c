using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/Incidents: the incidents of the session.
    /// </summary>
    public class CabinetIncidentsViewModel : CabinetViewModelBase
    {
        public IEnumerable<Advert> Items { get; set; }
    }
}
