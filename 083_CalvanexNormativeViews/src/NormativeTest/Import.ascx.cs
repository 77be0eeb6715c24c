/*
 * Renders the import form for a normative test. The form has one labelled file input for Package
 * and its validation message, and it posts to ImportTest on NormativeTest. A hidden iframe,
 * written after the form, receives the post. The index page renders this control inside its upload
 * dialog.
 */
namespace Calvanex.Normative.Views.NormativeTest
{
    using global::Calvanex.Core.Mvc;
    using global::Calvanex.Normative.ViewModels;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.UI;

    public class ImportUserControl : CalvanexViewUserControl<ImportTestViewModel>
    {
        public ImportUserControl()
        {
            AppRelativeVirtualPath = "~/Views/NormativeTest/Import.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetRenderMethodDelegate(RenderContent);
        }

        private void RenderContent(HtmlTextWriter output, Control container)
        {
            Html.EnableClientValidation();

            // The form posts into the named hidden iframe, so the multipart file upload completes
            // without the page navigating away. The target value must equal the name of the iframe
            // written at the end of RenderContent.
            var formAttributes = new
            {
                id = "import-test-from",
                target = "import-test-fake-frame",
                enctype = "multipart/form-data",
                autocomplete = "off"
            };

            using (Html.BeginForm("ImportTest", "NormativeTest", FormMethod.Post, formAttributes))
            {
                output.Write("<table class=\"form-table\">\n\t\t<tr class=\"first last\">\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.Package));
                output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Package));
                output.Write("</div>\n\t\t\t\t<div>");
                // TextBoxFor with type file turns the Package box into a file picker. The file
                // content is only sent because the form uses the multipart enctype set above.
                output.Write(Html.TextBoxFor(m => m.Package, new { type = "file" }));
                output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n\n");
            }

            output.Write("<iframe id=\"import-test-fake-frame\" name=\"import-test-fake-frame\" style=\"display: none\"></iframe>  ");
        }
    }
}
