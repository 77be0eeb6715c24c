/*
 * Renders the distribution-document edit form as a user control. The form posts to the Edit action
 * of DistributionDocs and holds a hidden Id, Name, the PassUntil date, the ForAllWolkers checkbox
 * and the SubdivisionsList text box. Each input carries a knockout data-bind, so a client-side
 * model can fill the inputs and read them back. FrameworkInitialize makes __RenderTree the
 * control's render method, and that method writes all the markup.
 */
#pragma warning disable 1591

namespace Calvanex.Programs.Views.DistributionDocs
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    /// <summary>
    /// The compiled form of Edit.ascx: the distribution document's name, pass-until date, for-all-workers
    /// flag and subdivisions.
    /// </summary>
    public partial class EditUserControl
    {
        public EditUserControl()
        {
            // Ties the compiled class to its markup file's virtual path, which the runtime uses to
            // locate and resolve the control.
            this.AppRelativeVirtualPath = "~/Views/DistributionDocs/Edit.ascx";
        }

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n\n");
            // Must run before BeginForm, because only forms begun after this call record client
            // validation metadata for their fields.
            Html.EnableClientValidation();
            @__output.Write("\n");
            // Disposing the form at the end of the using block writes the closing form tag, so
            // every input below is posted with it.
            using (Html.BeginForm("Edit", "DistributionDocs")) {
                @__output.Write("\n\t");
                // The id travels as a hidden field, so the posted document can be matched to its
                // stored record.
                @__output.Write(Html.HiddenFor(m => m.Doc.Id, new { data_bind = "value: Id" }));
                @__output.Write("\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                @__output.Write(Html.LabelFor(m => m.Doc.Name, "Наименование"));
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Doc.Name));
                @__output.Write("</div>\n\t\t\t\t");
                @__output.Write(Html.TextBoxFor(m => m.Doc.Name, new { data_bind = "value: Name" }));
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Doc.PassUntil));
                @__output.Write("</th>\n\t\t\t<td>\n\t\t\t    <div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m => m.Doc.PassUntil));
                @__output.Write("</div>\n\t\t\t\t<div>");
                // The fixed id replaces the generated one, so page scripts can select this input
                // by a known id.
                @__output.Write(Html.TextBoxFor(m => m.Doc.PassUntil, new { id = "edit-pass-until", data_bind = "value: PassUntil" }));
                @__output.Write("\n\t\t\t\t</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n            <th>");
                @__output.Write(Html.LabelFor(m => m.Doc.ForAllWolkers));
                @__output.Write("</th>\n            <td class=\"checkbox\">");
                // CheckBoxFor also emits a hidden "false" input, so an unchecked box still posts a
                // value and binds as false rather than being left out.
                @__output.Write(Html.CheckBoxFor(m => m.Doc.ForAllWolkers, new { id = "edit-for-all-workers-checkbox", data_bind = "checked: ForAllWolkers" }));
                @__output.Write("</td>\n        </tr>\n\n        <tr class=\"last\">\n            <th>Подразделения</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                // Unlike the fields above, this message and text box bind to SubdivisionsList on
                // the view model itself, not to a property of Doc.
                @__output.Write(Html.ValidationMessageFor(m => m.SubdivisionsList));
                @__output.Write("</div>\n                <div>\n                    ");
                @__output.Write(Html.TextBoxFor(m => m.SubdivisionsList, new { id = "edit-subdivisions-list", data_bind = "value: SubdivisionsList" }));
                @__output.Write("\n                </div>\n            </td>\n        </tr>\n\t</table>\n\t\n");
            }
            @__output.Write("\n");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Without this delegate the control would render nothing from __RenderTree.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
    }
}
#pragma warning restore 1591
