/*
 * Writes the participants of a sign-in session. With exactly one login it wraps a single
 * AuthSessionParticipant in the list div and returns. Otherwise it writes a collapsed summary of
 * at most two names, plus an ellipsis when there are more, and a hidden section listing every
 * participant. Only when there is more than one login does the list get a unique id and a script
 * that attaches the collapsibleSidebar plugin to it. logins must not be null, since its Count is
 * read at once.
 */
extern alias webpages;
using System;
using System.Web.Mvc;
using System.Linq;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.Entities;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Briefing.UI
{
    public static class CollapsibleSessionParticipantsExtensions
    {
        public static void CollapsibleSessionParticipants(this HtmlHelper html, IList<LoginResult> logins)
        {
            var writer = html.ViewContext.Writer;
            // id stays null for an empty list, and the script at the end is then skipped.
            var id = (string)null;
            var listTag = new TagBuilder("div");

            listTag.AddCssClass("auth-session-list");

            if (logins.Count > 1)
            {
                id = "cp-" + Guid.NewGuid();
                listTag.MergeAttribute("id", id);
            }

            if (logins.Count == 1)
            {
                writer.Write(listTag.ToString(TagRenderMode.StartTag));
                html.AuthSessionParticipant(logins.First());
                writer.Write(listTag.ToString(TagRenderMode.EndTag));

                return;
            }

            listTag.AddCssClass("auth-session-list-closed");

            writer.Write(listTag.ToString(TagRenderMode.StartTag));
            writer.Write("<div class=\"auth-session-list-opener\"></div>");

            writer.Write("<div class=\"auth-session-content auth-session-content-collapsed\">");
            var count = 0;
            foreach (var login in logins.Take(2))
            {
                // The counter is incremented before the test. With two logins the first name gets
                // a comma and the second none. With three or more both names get a comma, and the
                // ellipsis follows.
                var delimiter = (count = count + 1) < 2 || logins.Count > 2 ? "," : string.Empty;
                // Worker names are HTML-encoded here, while the expanded section leaves rendering
                // to AuthSessionParticipant.
                writer.Write("<div class=\"participant\">{0}{1}</div>", html.Encode(login.Worker), delimiter);
            }
            if (logins.Count > 2)
            {
                writer.Write("<div>...</div>");
            }
            writer.Write("</div>");

            var expandableTag = new TagBuilder("div");
            expandableTag.AddCssClass("auth-session-content");
            expandableTag.AddCssClass("auth-session-content-expanded");
            // The expanded section starts hidden, so only the collapsed summary shows on first
            // load.
            expandableTag.MergeAttribute("style", "display:none;");

            writer.Write(expandableTag.ToString(TagRenderMode.StartTag));
            writer.Write("<div class=\"expanded-content-wrapper\">");
            foreach (var login in logins)
            {
                html.AuthSessionParticipant(login, null);
            }
            writer.Write("</div>");
            writer.Write(expandableTag.ToString(TagRenderMode.EndTag));
            writer.Write(listTag.ToString(TagRenderMode.EndTag));

            if (logins.Count > 1)
            {
                // Doubled braces are format escapes that write literal braces into the script.
                writer.Write("<script type=\"text/javascript\">$(function() {{ $('#{0}').collapsibleSidebar() }})</script>", id);
            }
        }
    }
}
