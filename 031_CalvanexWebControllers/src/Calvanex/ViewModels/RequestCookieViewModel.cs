using System.Collections.Generic;

namespace Calvanex.ViewModels
{
    /// <summary>
    /// The model of the RequestCookie views (Index, PinInput): where to return after the
    /// workplace cookie is set, with which method and query, and the local ports to ask.
    /// </summary>
    public class RequestCookieViewModel
    {
        public string ReturnUrl { get; set; }

        public string Method { get; set; }

        public string Query { get; set; }

        public IList<int> Ports { get; set; }
    }
}
