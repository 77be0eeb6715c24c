/*
 * Renders the upload form for a distribution document as an MVC user control. Validation messages
 * sit above the name, pass-until date, file and subdivisions fields, and the ForAllWolkers
 * checkbox has none. The form posts multipart data to the Upload action of DistributionDocs and
 * targets a hidden iframe, so the response loads there and the page itself does not navigate.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.Programs.ViewModels;

namespace Calvanex.Programs.Views.DistributionDocs
{
    public class UploadUserControl : ViewUserControl<DistributionDocsUploadViewModel>
    {
        public UploadUserControl()
        {
            AppRelativeVirtualPath = "~/Views/DistributionDocs/Upload.ascx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The render delegate makes the control write its markup through RenderTree, and it is
            // set after the base initialisation has run.
            SetRenderMethodDelegate(RenderTree);
        }

        private void RenderTree(HtmlTextWriter output, Control parameterContainer)
        {
            // This is called before the form is opened so that the form, when it closes, can emit
            // client-side rules for the fields inside it.
            Html.EnableClientValidation();
            // The multipart enctype is what lets the browser send the chosen file. The target must
            // match the name of the iframe written at the end.
            using (Html.BeginForm("Upload", "DistributionDocs", FormMethod.Post,
                new { id = "template-pdf-from", target = "template-pdf-fake-frame", enctype = "multipart/form-data" }))
            {
                output.Write("<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.Doc.Name));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Doc.Name));
                output.Write("</div>\n\t\t\t\t<div>");
                output.Write(Html.TextBoxFor(m => m.Doc.Name));
                output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                output.Write(Html.LabelFor(m => m.Doc.PassUntil));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t    <div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.Doc.PassUntil));
                output.Write("</div>\n\t\t\t\t<div>");
                output.Write(Html.TextBoxFor(m => m.Doc.PassUntil,
                    new { id = "upload-pass-until", @Value = DateTime.Today.ToShortDateString() }));
                output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                output.Write(Html.LabelFor(m => m.Doc.ForAllWolkers));
                output.Write("</th>\n            <td class=\"checkbox\">");
                output.Write(Html.CheckBoxFor(m => m.Doc.ForAllWolkers,
                    new Dictionary<string, object> { { "id", "upload-for-all-workers-checkbox" } }));
                output.Write("</td>\n        </tr>\n\t\t<tr>\n\t\t\t<th>");
                output.Write(Html.LabelFor(m => m.PdfFile));
                output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.PdfFile));
                output.Write("</div>\n\t\t\t\t<div>");
                // Setting type to file turns the text box into a file picker. Its field name still
                // binds the posted file to PdfFile.
                output.Write(Html.TextBoxFor(m => m.PdfFile, new { type = "file" }));
                output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n\n        <tr class=\"last\">\n            <th>Подразделения</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                output.Write(Html.ValidationMessageFor(m => m.SubdivisionsList));
                output.Write("</div>\n                <div>\n                    ");
                output.Write(Html.TextBoxFor(m => m.SubdivisionsList,
                    new Dictionary<string, object> { { "id", "upload-subdivisions-list" } }));
                output.Write("\n                </div>\n            </td>\n        </tr>\n\t</table>\n\n");
            }
            // The iframe is written after the form closes and stays hidden. It only receives the
            // form's response.
            output.Write("<iframe id=\"template-pdf-fake-frame\" name=\"template-pdf-fake-frame\" style=\"display: none\"></iframe>");
        }
    }
}
