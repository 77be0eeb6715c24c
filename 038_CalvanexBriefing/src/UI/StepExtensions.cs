/*
 * Writes a numbered step heading: a div whose class always starts with "step", a bullet holding
 * the number and an inscription holding the text. The shorter overloads pass either no attributes
 * or a dictionary converted from an anonymous object.
 */
extern alias webpages;
using System.Collections.Generic;
using System.Web.Mvc;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Briefing.UI
{
    public static class StepExtensions
    {
        public static void StepHeader(this HtmlHelper htmlHelper, int number, string text)
        {
            // A bare null binds to the dictionary overload, so no attributes are merged.
            htmlHelper.StepHeader(number, text, null);
        }

        public static void StepHeader(this HtmlHelper htmlHelper, int number, string text, object attributes)
        {
            htmlHelper.StepHeader(number, text, HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));
        }

        public static void StepHeader(this HtmlHelper htmlHelper, int number, string text, IDictionary<string, object> attributes)
        {
            var writer = htmlHelper.ViewContext.Writer;
            var tagBuilder = new TagBuilder("div");
            tagBuilder.MergeAttributes(attributes);
            object cssClass;
            // A caller class such as "wide" becomes "step wide". Passing true to MergeAttribute
            // replaces the class already merged from attributes.
            if (attributes != null && attributes.TryGetValue("class", out cssClass))
            {
                cssClass = string.Join(" ", "step", cssClass);
            }
            else
            {
                cssClass = "step";
            }
            tagBuilder.MergeAttribute("class", (string) cssClass, true);

            writer.Write(tagBuilder.ToString(TagRenderMode.StartTag));
            writer.Write("<div class=\"step-bullet\">{0}</div>", number);
            writer.Write("<span class=\"inscription\">{0}</span>", text);
            writer.Write(tagBuilder.ToString(TagRenderMode.EndTag));
        }
    }
}
