/*
 * Embeds a Silverlight application inside an outer div that carries the caller's HTML attributes.
 * The object's source is the given path resolved through UrlHelper.Content. Event handlers and
 * init parameters arrive as anonymous objects and are turned into dictionaries. Only onError and
 * onLoad are read from the handlers, and the init parameters are flattened into one
 * comma-separated string. The object's inner link and image are the content a browser shows when
 * it cannot run the plug-in.
 */
extern alias webpages;
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Briefing.UI
{
    public static class CameraExtensions
    {
        public static void Camera<TModel>(this HtmlHelper<TModel> html, string src, object initParams, object eventHandlers, object htmlAttributes)
        {
            var writer = html.ViewContext.Writer;
            var url = new UrlHelper(html.ViewContext.RequestContext, html.RouteCollection);

            var builder = new TagBuilder("div");
            builder.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(htmlAttributes));

            var events = HtmlHelper.AnonymousObjectToHtmlAttributes(eventHandlers);

            var @params = HtmlHelper.AnonymousObjectToHtmlAttributes(initParams);

            writer.Write(builder.ToString(TagRenderMode.StartTag));
            {
                writer.Write("<div class=\"wrapper\">");
                {
                    writer.Write("<object data=\"data:application/x-silverlight-2,\" type=\"application/x-silverlight-2\">");
                    // url.Content turns an app-relative "~/" source into a path from the site
                    // root.
                    writer.Write("<param name=\"source\" value=\"{0}\"/>", url.Content(src));
                    {
                        object handler;
                        // Each handler parameter is written only when that key was given, and its
                        // value is written as supplied.
                        if (events.TryGetValue("onError", out handler))
                        {
                            writer.Write("<param name=\"onError\" value=\"{0}\" />", handler);
                        }
                    }
                    {
                        object handler;
                        if (events.TryGetValue("onLoad", out handler))
                        {
                            writer.Write("<param name=\"onLoad\" value=\"{0}\" />", handler);
                        }
                    }
                    writer.Write("<param name=\"background\" value=\"white\" />");
                    writer.Write("<param name=\"minRuntimeVersion\" value=\"5.0.61118.0\" />");
                    writer.Write("<param name=\"autoUpgrade\" value=\"true\" />");
                    // Written only when at least one property was given. For example, new { mode =
                    // "live", port = 8 } yields "mode=live,port=8". Underscores in property names
                    // come out as hyphens.
                    if (@params.Any())
                    {
                        var initParamString = string.Join(",", @params.Select(p => string.Join("=", p.Key, Convert.ToString(p.Value))));
                        writer.Write("<param name=\"initParams\" value=\"{0}\" />", initParamString);
                    }
                    writer.Write("<a href=\"http://go.microsoft.com/fwlink/?LinkID=149156&v=5.0.61118.0\" style=\"text-decoration:none\">");
                    writer.Write("<img src=\"http://go.microsoft.com/fwlink/?LinkId=161376\" alt=\"Get Microsoft Silverlight\" style=\"border-style:none\"/>");
                    writer.Write("</a>");
                    writer.Write("</object>");
                    // A zero-sized, hidden frame that takes no visible space in the layout.
                    writer.Write("<iframe id=\"_sl_historyFrame\" style=\"visibility:hidden;height:0px;width:0px;border:0px\"></iframe>");
                }
                writer.Write("</div>");
            }
            writer.Write(builder.ToString(TagRenderMode.EndTag));
        }
    }
}
