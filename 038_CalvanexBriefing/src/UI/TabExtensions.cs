using System.Web.Mvc;

namespace Calvanex.Briefing.UI
{
    public static class TabExtensions
    {
        public static void Tab(this HtmlHelper html, bool isActive, string name)
        {
            // The "javascript: void(0);" href makes the tab a link that does not navigate, and no
            // tip is shown.
            html.Tab(isActive, name, null, "javascript: void(0);");
        }

        public static void Tab(this HtmlHelper html, bool isActive, string name, string tip, string href)
        {
            var writer = html.ViewContext.Writer;
            // The active tab gets both "tab" and "active-tab", for example class="tab active-tab".
            var cssClass = "tab";
            if (isActive)
                cssClass += " active-tab";

            writer.Write("<a class=\"{0}\" href=\"{1}\">", cssClass, href);
            {
                writer.Write("<div class=\"tab-wrapper\">");
                {
                    writer.Write("<div class=\"tab-inner-wrapper\">");
                    {
                        writer.Write("<div class=\"name dont-break-out\">{0}</div>", name);
                        // The tip appears in parentheses only when it is not null, empty or
                        // whitespace.
                        if (!string.IsNullOrWhiteSpace(tip))
                            writer.Write("<div class=\"tip\">({0})</div>", tip);
                    }
                    writer.Write("</div>");
                }
                writer.Write("</div>");
            }
            writer.Write("</a>");
        }
    }
}
