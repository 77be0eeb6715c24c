/*
 * Renders the courses page inside the shared master page. FrameworkInitialize puts a content
 * template into the named placeholder. At render time that template writes some whitespace and
 * then the MaterialsManagementPage partial, passing the page's typed model through.
 */
namespace Calvanex.MaterialsManagement.Views.Courses
{
    using System.Web.Mvc.Html;
    using System.Web.UI;
    using Calvanex.Core.Mvc;
    using Calvanex.Web.Controllers.Materials;

    public class IndexPage : CalvanexViewPage<MaterialsPageViewModel>
    {
        private const string MasterPage = "/Views/Shared/MaterialsManagement.master";
        private const string ContentPlaceHolder = "Calvanex_MaterialsManagement_Content";

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = MasterPage;
            InitializeCulture();
            AddContentTemplate(ContentPlaceHolder, new CompiledTemplateBuilder(BuildContent));
            // Only marks the form, query and cookie values for validation; the check happens when
            // they are next read.
            Request.ValidateInput();
        }

        private void BuildContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n\t\n    ");
            Html.RenderPartial("MaterialsManagementPage", Model);
        }
    }
}
