using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/Documents: the administrative documents of the session.
    /// </summary>
    public class CabinetDocumentsViewModel : CabinetViewModelBase
    {
        public IEnumerable<Advert> Items { get; set; }
    }
}
