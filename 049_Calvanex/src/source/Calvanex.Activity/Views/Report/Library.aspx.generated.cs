/*
 * Renders the Report/Library page. FrameworkInitialize binds the page to the Monitoring master
 * page and registers a content template for its Calvanex_Monitoring_Content placeholder. That
 * template's render delegate writes a line break and a tab, then renders the Index action of
 * ProtocolManager in place.
 */
#pragma warning disable 1591

namespace Calvanex.Activity.Views.Report
{
    using System.Web.Mvc.Html;

    /// <summary>
    /// The compiled form of Report/Library.aspx: the protocol manager, rendered by its child action,
    /// in the Monitoring master page.
    /// </summary>
    public class LibraryPage : Calvanex.Core.Mvc.CalvanexViewPage
    {
        public LibraryPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Report/Library.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/Monitoring.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Monitoring_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Monitoring_Content)));
            Request.ValidateInput();
        }

        private void Render_Calvanex_Monitoring_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\t");
            // RenderAction writes the child action's output straight into the response instead of
            // returning it as a string.
            Html.RenderAction("Index", "ProtocolManager");
        }
    }
}
#pragma warning restore 1591
