using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Cabinet.ViewModels
{
    /// <summary>
    /// Cabinet/DocumentsItems: the documents list's buttons, reloaded on the documents page.
    /// </summary>
    public class DocumentsItemsViewModel
    {
        public int SessionId { get; set; }

        public IEnumerable<Advert> Items { get; set; }
    }
}
