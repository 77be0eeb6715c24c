using System.Collections.Generic;
using Calvanex.Splash.Models;

namespace Calvanex.Splash.ViewModels
{
    /// <summary>
    /// The sections menu of a node (Splash/SectionsList).
    /// </summary>
    public class SectionsListViewModel
    {
        public string UILocale { get; set; }

        public IEnumerable<Section> Sections { get; set; }

        public bool IsAnotherNode { get; set; }
    }
}
