/*
 * Renders the edit form for a competition table as a user control, posted to
 * CompetitionTable/Edit. Three hidden fields carry the table's Id, AuthGuid and IsRegistered, and
 * a two-row table gives Name and Password each a label, a validation message and a text box. Every
 * input carries a data_bind attribute with a client-side binding expression naming the matching
 * field. There is no master page: FrameworkInitialize points rendering straight at __RenderTree.
 */
#pragma warning disable 1591

namespace Calvanex.Competition.Views.CompetitionTable
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using Calvanex.I18N.Calvanex;

    /// <summary>
    /// The compiled form of CompetitionTable/Edit.ascx: the competition table's name and password,
    /// with its id, sign-in guid and registration kept in hidden fields.
    /// </summary>
    public class EditUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Competition.ViewModels.CompetitionTableEditViewModel>
    {
        public EditUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/CompetitionTable/Edit.ascx";
        }

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            // Everything up to the end of this using block is inside the form; the form's closing
            // tag is written when the block ends, before the trailing whitespace.
            using (Html.BeginForm("Edit", "CompetitionTable", FormMethod.Post, new { autocomplete = "off" })) {
                @__output.Write(" ");
                Html.EnableClientValidation();
                @__output.Write("\n\t");
                @__output.Write(Html.HiddenFor(m=>m.Table.Id, new { data_bind = "value: Id" }));
                @__output.Write("\n\t");
                @__output.Write(Html.HiddenFor(m=>m.Table.AuthGuid, new { data_bind = "value: AuthGuid" }));
                @__output.Write("\n\t");
                // IsRegistered is invoked as a function on the client and its boolean is turned
                // into the strings 'true' or 'false', so the posted hidden value can be bound back
                // to a bool.
                @__output.Write(Html.HiddenFor(m=>m.Table.IsRegistered, new { data_bind = "value: IsRegistered() ? 'true' : 'false'" }));
                @__output.Write("\n\t\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
                @__output.Write(Html.LabelFor(m=>m.Table.Name));
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                // The validation message is written above its text box, inside a div with class
                // calvanex-validation-error.
                @__output.Write(Html.ValidationMessageFor(m=>m.Table.Name));
                @__output.Write("</div>\n\t\t\t\t");
                @__output.Write(Html.TextBoxFor(m=>m.Table.Name, new { data_bind = "value: Name" }));
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr class=\"last\">\n\t\t\t<th>");
                @__output.Write(Html.LabelFor(m=>m.Table.Password));
                @__output.Write("</th>\n\t\t\t<td>\t\t\t\t\n\t\t\t\t<div class=\"calvanex-validation-error\">");
                @__output.Write(Html.ValidationMessageFor(m=>m.Table.Password));
                @__output.Write("</div>\n\t\t\t\t");
                @__output.Write(Html.TextBoxFor(m=>m.Table.Password, new { data_bind = "value: Password" }));
                @__output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t</table>\n");
            }
            @__output.Write("\t\n");
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Without this delegate the control would render its default child controls instead of
            // the markup written by __RenderTree.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
    }
}
#pragma warning restore 1591
