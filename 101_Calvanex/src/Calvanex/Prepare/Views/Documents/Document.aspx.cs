/*
 * Renders the popup page for one document. It attaches the popup master page and fills the
 * master's head placeholder with the localized title and the styles from
 * Platform.RenderExtensions. It fills the body placeholder with the output of the GetDocument
 * child action, wrapped in a document-content div. Both placeholders render through delegates, so
 * their code runs when the master renders, after FrameworkInitialize has wired them up.
 */
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.Prepare.ViewModels;
using Calvanex.UI.Helpers;
using Texts = Calvanex.I18N.Calvanex;

namespace Calvanex.Prepare.Views.Documents
{
    public class DocumentPage : CalvanexViewPage<MaterialViewModel>
    {
        public DocumentPage()
        {
            AppRelativeVirtualPath = "~/Views/Documents/Document.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            Title = string.Empty;
            // The "Calvanex_Head" and "Calvanex_Body" names below have to match content placeholders
            // in this master page.
            MasterPageFile = "/Views/Shared/Popup.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderBody)));
            Request.ValidateInput();
        }

        private void RenderHead(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    ");
            Title = Texts.Documents.Title;
            Platform.RenderExtensions("/calvanex/prepare/css");
        }

        private void RenderBody(HtmlTextWriter writer, Control container)
        {
            writer.Write("\n    <div id=\"document-content\">\n        ");
            // CourseId, MaterialId and Version are passed as route values under their property
            // names, so GetDocument receives those three keys.
            Html.RenderAction("GetDocument", new { Model.CourseId, Model.MaterialId, Model.Version });
            writer.Write("</div>\n");
        }
    }
}
