using System.Web.Mvc;
using Calvanex.Configuration;

namespace Calvanex.Helpers
{
    public static class LmsCssHelper
    {
        /// <summary>
        /// Writes the node's custom LMS CSS (LmsConfiguration) as a style block; nothing when none
        /// is set.
        /// </summary>
        public static void RenderLmsStyles(HtmlHelper html)
        {
            var css = Config.Get<LmsConfiguration>().LmsCss;
            if (!string.IsNullOrWhiteSpace(css))
                html.ViewContext.Writer.Write("<style>\n" + css + "\n</style>\n");
        }
    }
}
