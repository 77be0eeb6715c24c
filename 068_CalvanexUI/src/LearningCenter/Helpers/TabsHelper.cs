using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace Calvanex.UI.LearningCenter.Helpers
{
    /// <summary>
    /// A tab strip (ul.tabs of li.tab, each with its data-index) over the page's .tabs-content
    /// .tab-block elements: the active tab is marked "active", its block "show".
    /// </summary>
    public static class TabsHelper
    {
        public static void Tabs(this HtmlHelper html, IEnumerable<TabItem> tabs)
        {
            var builder = new StringBuilder();
            builder.Append("<ul class=\"tabs\">");
            foreach (var tab in tabs)
            {
                builder.Append($"<li class=\"tab{(tab.IsActive ? " active" : string.Empty)}\" data-index=\"{tab.Index}\"");
                if (!string.IsNullOrEmpty(tab.Loader))
                    builder.Append($" data-loader=\"{HttpUtility.HtmlAttributeEncode(tab.Loader)}\"");
                builder.Append($"><i class=\"{HttpUtility.HtmlAttributeEncode(tab.IconClass)}\"></i>");
                builder.Append($"<span>{HttpUtility.HtmlEncode(tab.Title)}</span></li>");
            }
            builder.Append("</ul>");
            html.ViewContext.Writer.WriteLine(builder.ToString());
        }

        /// <summary>
        /// A vertical tab strip (ul.tabs of li.tab, each with its data-index and the anchor of its
        /// section, which the page's script scrolls to): the active tab is marked "active", a hidden
        /// one "hidden".
        /// </summary>
        public static void VerticalTabs(this HtmlHelper html, IEnumerable<TabAnchorItem> tabs)
        {
            var builder = new StringBuilder();
            builder.Append("<ul class=\"tabs\">");
            foreach (var tab in tabs)
            {
                builder.Append($"<li class=\"tab{(tab.IsActive ? " active" : string.Empty)}{(tab.IsHidden ? " hidden" : string.Empty)}\" data-index=\"{tab.Index}\"");
                builder.Append($" anchor=\"{HttpUtility.HtmlAttributeEncode(tab.Anchor)}\">");
                builder.Append($"<i class=\"{HttpUtility.HtmlAttributeEncode(tab.IconClass)}\"></i>");
                builder.Append($"<span>{HttpUtility.HtmlEncode(tab.Title)}</span></li>");
            }
            builder.Append("</ul>");
            html.ViewContext.Writer.WriteLine(builder.ToString());
        }

        /// <summary>
        /// The script that switches the tabs: a click on a tab makes it the active one, shows the
        /// tab-block of its data-index and calls its loader function, if the page defines it.
        /// </summary>
        public static void InitTabsScript(this HtmlHelper html)
        {
            html.ViewContext.Writer.WriteLine(@"
$(document).on('click', 'ul.tabs .tab', function (e) {
    e.preventDefault();
    var tab = $(this);
    $('ul.tabs .tab').removeClass('active');
    $('.tabs-content .tab-block').removeClass('show');
    tab.addClass('active');
    $('.tabs-content .tab-block').eq(parseInt(tab.attr('data-index'), 10)).addClass('show');
    var loader = tab.attr('data-loader');
    if (loader && $.isFunction(window[loader]))
        window[loader]();
});
");
        }
    }
}
