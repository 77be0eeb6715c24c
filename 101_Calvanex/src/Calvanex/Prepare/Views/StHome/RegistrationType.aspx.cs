/*
 * Renders a fixed error-style panel in a popup, titled and worded with the registration-type
 * resource strings, with a static 500 label and two ways out: one step back in browser history or
 * the site root. The body is the only content section filled, and all of its text comes from
 * resources.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI;
using Calvanex.I18N;

namespace Calvanex.Prepare.Views.StHome
{
    public class RegistrationTypePage : CalvanexViewPage<HandleErrorInfo>, IRequiresSessionState
    {
        public RegistrationTypePage()
        {
            AppRelativeVirtualPath = "~/Views/StHome/RegistrationType.aspx";
        }

        /// <summary>
        /// Same order as the other pages: base setup, then master page and body template, then
        /// request validation switched on for later reads of request data.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            Request.ValidateInput();
        }

        private void BuildControlTree()
        {
            // Only Calvanex_Body is filled; any other placeholder in PopupWithoutToken.master
            // keeps the master's default content.
            MasterPageFile = "/Views/Shared/PopupWithoutToken.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderBody)));
        }

        private void RenderBody(HtmlTextWriter output, Control container)
        {
            // Every dynamic value, the image URL from Url.Content included, goes through
            // HtmlEncode before being written into text or attribute positions, so a quote or
            // angle bracket in a translation cannot break the markup.
            output.Write("\n    <center>\n\t\t<table id=\"error\">\n\t\t\t<tbody>\n\t\t\t\t<tr>\n\t\t\t\t\t<td class=\"error-img\">\n\t\t\t\t\t\t<img src=\"");
            output.Write(HttpUtility.HtmlEncode(Url.Content("~/Content/Images/error.gif")));
            output.Write("\" alt=\"");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Prepare.RegistrationTypeTitle));
            output.Write("\" />\n\t\t\t\t\t</td>\n\t\t\t\t\t<td class=\"error-content\">\n\t\t\t\t\t\t<h1>\n\t\t\t\t\t\t\t<span class=\"error-title\">");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Prepare.RegistrationTypeTitle));
            output.Write("</span>\n\t\t\t\t\t\t\t<span class=\"error-code\">500</span>\n\t\t\t\t\t\t</h1>\n\t\t\t\t\t\t<h2>");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Prepare.RegistrationTypeMessage));
            output.Write("</h2>\n\t\t\t\t\t\t<h3>");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Error.YouCan));
            output.Write("</h3>\n\t\t\t\t\t\t<ul class=\"error-options\">\n\t\t\t\t\t\t\t<li>");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Error.Return));
            // history.go(-1) moves back one entry in the browser history, so the link has an
            // effect only when such an entry exists.
            output.Write(" <a href=\"javascript:history.go(-1);\">");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Error.OnPreviousPage));
            output.Write(" &gt;&gt;</a></li>\n\t\t\t\t\t\t\t<li>");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Error.Goto));
            output.Write(" <a href=\"/\">");
            output.Write(HttpUtility.HtmlEncode(Calvanex.I18N.Calvanex.Error.OnMainPage));
            output.Write(" &gt;&gt;</a></li>\n\t\t\t\t\t\t</ul>\n\t\t\t\t\t</td>\n\t\t\t\t</tr>\n\t\t\t</tbody>\n\t\t</table>\n\t</center>\n");
        }
    }
}
