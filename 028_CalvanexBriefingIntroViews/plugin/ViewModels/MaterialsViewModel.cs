using System.Collections.Generic;

namespace Calvanex.Briefing.Intro.ViewModels
{
    /// <summary>
    /// BriefingIntroMaterials/Index: the materials chosen for the briefing intro and the message shown
    /// after saving.
    /// </summary>
    public class MaterialsViewModel
    {
        public IEnumerable<int> Materials { get; set; }

        public string Message { get; set; }
    }
}
