using System.Collections.Generic;

namespace Calvanex.Debug.ViewModels
{
    /// <summary>
    /// The request that DebugHeaders/Index shows: its path and its headers, in order.
    /// </summary>
    public class IndexViewModel
    {
        public string Path { get; set; }

        public IEnumerable<KeyValuePair<string, string>> Headers { get; set; }
    }
}
