using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/IncidentsItems: the incidents list's buttons, reloaded on the incidents page.
    /// </summary>
    public class IncidentsItemsViewModel
    {
        public int SessionId { get; set; }

        public IEnumerable<Advert> Items { get; set; }
    }
}
