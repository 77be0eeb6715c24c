/*
 * Renders the system event log page inside the Angular layout master. The head template sets the
 * page title. The content template writes one system-event-table element carrying the current UI
 * culture name and a localized heading, then passes the "/system-event-table" path and the page's
 * Platform to the platform extension renderer. Both templates are registered in
 * FrameworkInitialize, so they exist when the master page merges its content placeholders.
 */
#pragma warning disable 1591

using System.Globalization;
using System.Web.UI;

namespace Calvanex.ServerManagement.Views.SystemEventLog {
    
    
    /// <summary>
    ///Index
    ///</summary>
    public partial class IndexPage : Calvanex.Core.Mvc.CalvanexViewPage, System.Web.SessionState.IRequiresSessionState {

        public IndexPage() {
            base.AppRelativeVirtualPath = "~/Views/SystemEventLog/Index.aspx";
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.BuildControlTree();
            // ValidateInput switches on request validation for the form, query string and cookie
            // collections, and the check runs when one of them is first read.
            base.Request.ValidateInput();
        }

        private void BuildControlTree() {
            this.MasterPageFile = "/Views/Shared/AngularLayout.master";
            this.InitializeCulture();
            base.AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(this.BuildHead));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\n\n"));
            base.AddContentTemplate("Calvanex_Content", new CompiledTemplateBuilder(this.BuildContent));
        }

        private void BuildHead(Control container) {
            container.SetRenderMethodDelegate(this.RenderHead);
        }

        private void RenderHead(HtmlTextWriter output, Control container) {
            output.Write("\n    ");
            this.Page.Title = global::Calvanex.I18N.Calvanex.ServerManagement.Administration;
        }

        private void BuildContent(Control container) {
            container.SetRenderMethodDelegate(this.RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container) {
            output.Write("\n\n    <system-event-table locale=\"");
            // The culture name, such as "en-US", becomes the element's locale attribute.
            output.Write(CultureInfo.CurrentUICulture.Name);
            output.Write("\"\r\n                        heading=\"");
            output.Write(global::Calvanex.Domain.Catalogue.I18N.SystemEventLog.SystemEventLogTitle);
            output.Write("\">\n    </system-event-table>\n\n    ");
            global::Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions(base.Platform, "/system-event-table");
        }
    }
}
#pragma warning restore 1591
