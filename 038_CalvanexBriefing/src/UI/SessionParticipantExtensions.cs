/*
 * Renders participant cards as div blocks written directly to the view writer. Every overload ends
 * in the four-argument AuthSessionParticipant. A null login gives an anonymous card with the
 * default localized name title and no photo. A login with a worker fills in the name, the
 * comma-joined professions, an evidence photo and a data-id. AuthSessionParticipants wraps one
 * card per login in an outer div that carries the given attributes; the inner cards get no extra
 * attributes.
 */
extern alias webpages;
using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using I18N = Calvanex.I18N;
using Calvanex.Briefing.Domain.Entities;
// MVC 3 forwards TagBuilder and TagRenderMode to System.Web.WebPages, referenced under this alias.
using TagBuilder = webpages::System.Web.Mvc.TagBuilder;
using TagRenderMode = webpages::System.Web.Mvc.TagRenderMode;

namespace Calvanex.Briefing.UI
{
    public static class SessionParticipantExtensions
    {
        #region Public Methods

        public static void AnonymousSessionParticipant(this HtmlHelper helper)
        {
            // A null login is what selects the anonymous rendering.
            AuthSessionParticipant(helper, null, null);
        }

        public static void AnonymousSessionParticipant(this HtmlHelper helper, IDictionary<string, object> attributes)
        {
            AuthSessionParticipant(helper, null, attributes);
        }

        public static void AuthSessionParticipant(this HtmlHelper helper, LoginResult login)
        {
            AuthSessionParticipant(helper, login, null);
        }

        public static void AuthSessionParticipants(this HtmlHelper helper, IEnumerable<LoginResult> logins, object attributes)
        {

            TextWriter writer = helper.ViewContext.Writer;

            TagBuilder tag = new TagBuilder("div");
            tag.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(attributes));

            writer.Write(tag.ToString(TagRenderMode.StartTag));
            // logins must not be null, or the foreach throws; an empty sequence yields an empty
            // wrapper div.
            foreach (LoginResult login in logins)
            {
                AuthSessionParticipant(helper, login, null);
            }
            writer.Write(tag.ToString(TagRenderMode.EndTag));
        }

        public static void AuthSessionParticipant(this HtmlHelper helper, LoginResult login, IDictionary<string, object> attributes)
        {

            TextWriter writer = helper.ViewContext.Writer;

            TagBuilder tag = new TagBuilder("div");
            tag.MergeAttributes(attributes);

            string strFullname = I18N.Briefing.UI.FullNameTitle;
            string photo = null;
            string strFullProfessions = string.Empty;
            string strProfessions = string.Empty;
            string cssClass = "auth-session-participant";

            // A login whose Worker is null matches neither branch, so it renders with the default
            // title but without the anonymous class, photo or data-id.
            if (login == null)
            {
                cssClass = string.Join(" ", cssClass, "anonymous-participant");
            }
            else if (login.Worker != null)
            {

                strFullname = login.Worker.ToString();
                strFullProfessions = strProfessions = string.Join(", ", login.Worker.Professions);
                // Professions longer than 197 characters are cut to 197 and followed by an
                // ellipsis, so 250 characters become 200; the full list is kept for the tooltip.
                if (strProfessions.Length > 197)
                {
                    strProfessions = strProfessions.Substring(0, 197) + "...";
                }

                if (!string.IsNullOrEmpty(login.Evidence))
                {
                    // Both the evidence value and the name are HTML-encoded before they go into
                    // the attributes.
                    photo = string.Format("<img src=\"/!/evidence/{0}\" alt=\"{1}\">", helper.Encode(login.Evidence), helper.Encode(strFullname));
                }
                tag.MergeAttribute("data-id", login.Worker.Id.ToString());
            }

            object value;
            // A caller's class attribute is added after the built-in classes instead of replacing
            // them, because MergeAttributes copied it first and the replacing merge below
            // overwrites it. For example, class "wide" on an anonymous card gives
            // "auth-session-participant anonymous-participant wide".
            if (attributes != null && attributes.TryGetValue("class", out value))
            {
                value = string.Join(" ", cssClass, value);
            }
            else
            {
                value = cssClass;
            }
            tag.MergeAttribute("class", (string)value, true);


            writer.Write(tag.ToString(TagRenderMode.StartTag));
            writer.Write("<div class=\"wrapper\">");
            // photo is null for anonymous cards and for workers without evidence, which leaves the
            // photo div empty.
            writer.Write("<div class=\"photo\">{0}</div>", photo);
            writer.Write("<div class=\"name\">{0}</div>", helper.Encode(strFullname));
            // The lengths differ only when truncation happened, so the tooltip with the full list
            // appears only on shortened text.
            if (strFullProfessions.Length != strProfessions.Length)
            {
                writer.Write("<div class=\"position\" title=\"{0}\">{1}</div>", helper.Encode(strFullProfessions), helper.Encode(strProfessions));
            }
            else
            {
                writer.Write("<div class=\"position\">{0}</div>", helper.Encode(strProfessions));
            }

            writer.Write("<div class=\"placeholder\"></div>");
            writer.Write("</div>");

            writer.Write(tag.ToString(TagRenderMode.EndTag));
        }

        #endregion
    }
}
