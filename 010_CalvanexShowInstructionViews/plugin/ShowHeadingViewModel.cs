using System.Collections.Generic;

namespace Calvanex.ShowInstruction
{
    /// <summary>
    /// The headings of an instruction (ShowInstruction/ShowHeading, which names it from the plugin's namespace).
    /// </summary>
    public class ShowHeadingViewModel
    {
        public IEnumerable<string> HeadingList { get; set; }
    }
}
