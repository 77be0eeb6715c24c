/*
 * Renders the briefing intro materials-settings page as a Web Forms view over a
 * MaterialsViewModel. Construction fixes the page's virtual path, FrameworkInitialize attaches the
 * master page and registers BuildContent for the named content placeholder, and BuildContent hands
 * rendering to RenderContent. That method writes a posting form with a course catalogue
 * preselected from the model and a save button, plus a success notice when the model has a
 * message.
 */
namespace Calvanex.Briefing.Intro.Views.BriefingIntroMaterials
{
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Calvanex.Briefing.Intro.ViewModels;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N.Calvanex.BriefingIntro;
    using Calvanex.UI.Helpers;
    using Calvanex.UI.LearningCenter.Helpers;

    /// <summary>
    /// Index Page
    /// </summary>
    public class IndexPage : CalvanexViewPage<MaterialsViewModel>, IRequiresSessionState
    {
        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/BriefingIntroMaterials/Index.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "/Views/Shared/BriefingIntro.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_BriefingIntro_Content", new CompiledTemplateBuilder(BuildContent));
            // Turns on request validation so that later reads of form, query and cookie values are
            // checked.
            Request.ValidateInput();
        }

        private void BuildContent(Control container)
        {
            // Content is written directly to the output at render time instead of being built as
            // child controls.
            container.SetRenderMethodDelegate(RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n\n    ");
            // Disposing the form helper writes the closing form tag, so everything written inside
            // this block lands within the form.
            using (Html.BeginForm("Save", "BriefingIntroMaterials", FormMethod.Post, new { autocomplete = "off" }))
            {
                output.Write("<h1>");
                output.Write(Common.BriefingMaterialsSettings);
                output.Write("</h1>\n        <div class=\"block block-before-float-button\">\n            ");

                var options = new CatalogueOptions();
                options.SelectUrl = Url.Action("GetCourses");
                // Each checked item posts its guid value under the field name Materials.
                options.CheckBoxesValue = "guid";
                options.CheckBoxesName = "Materials";
                options.InitialExpanded = false;
                options.TemplateEngine = TemplateEngines.Knockout;
                options.SelectedMaterials = Model.Materials;
                Html.Catalogue(options);

                output.Write("</div>\n\n        <div class=\"button-float-container\">\n            <button type=\"submit\">");
                output.Write(Common.Save);
                output.Write("</button>\n        </div>\n\n    ");
            }
            output.Write("<script type=\"text/ecmascript\">\n        $(function () {\n            $('button').olimpbutton();\n        })\n    </script>\n\n    ");

            // A null or empty message writes no notice script.
            if (!string.IsNullOrEmpty(Model.Message))
            {
                output.Write("<script type=\"text/javascript\">\n            $(function () {\n                $.Calvanex.showSuccess(");
                // Passing true wraps the encoded message in double quotes, so it is inserted as a
                // complete JavaScript string literal.
                output.Write(HttpUtility.JavaScriptStringEncode(Model.Message, true));
                output.Write(");\n            });\n        </script>\n    ");
            }
        }
    }
}
