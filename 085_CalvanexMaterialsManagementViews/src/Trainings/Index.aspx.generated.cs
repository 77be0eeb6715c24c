/*
 * Renders the trainings index page in the MaterialsManagement master page, with one content
 * template that writes the MaterialsManagementPage partial, given the page's Model, between
 * whitespace.
 */
#pragma warning disable 1591

namespace Calvanex.MaterialsManagement.Views.Trainings
{
    using System.Web.Mvc.Html;

    /// <summary>
    /// The compiled form of Trainings/Index.aspx: the materials management page in the
    /// MaterialsManagement master page.
    /// </summary>
    public partial class IndexPage
    {
        public IndexPage()
        {
            this.AppRelativeVirtualPath = "~/Views/Trainings/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/MaterialsManagement.master";
            InitializeCulture();
            // The builder sets the render delegate when the template is instantiated, so
            // RenderContent runs only when the master's Calvanex_MaterialsManagement_Content
            // placeholder renders.
            AddContentTemplate("Calvanex_MaterialsManagement_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.RenderContent)));
            Request.ValidateInput();
        }

        private void RenderContent(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\n    ");
            Html.RenderPartial("MaterialsManagementPage", Model);
            @__output.Write("\n");
        }
    }
}
#pragma warning restore 1591
