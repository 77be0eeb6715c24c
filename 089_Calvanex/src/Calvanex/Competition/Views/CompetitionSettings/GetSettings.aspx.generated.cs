/*
 * Renders the competition settings page inside the CompetitionAdmin master page.
 * FrameworkInitialize attaches one render method to each of two named content placeholders: one
 * writes a style rule hiding elements with class hide-elements, and the other writes a multipart
 * form posted to CompetitionSettings/Save. The form's fields come from the CompetitionSettingsForm
 * child action, not from this page.
 */
#pragma warning disable 1591

namespace Calvanex.Competition.Views.CompetitionSettings
{
    using System.Web.Mvc;
    using System.Web.Mvc.Html;

    /// <summary>
    /// The compiled form of CompetitionSettings/GetSettings.aspx: the competition settings form,
    /// posted to Save, around the CompetitionSettingsForm action's fields in the CompetitionAdmin
    /// master page.
    /// </summary>
    public class GetSettingsPage : System.Web.Mvc.ViewPage
    {
        public GetSettingsPage()
        {
            this.AppRelativeVirtualPath = "~/Views/CompetitionSettings/GetSettings.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The master page is chosen here, before the content templates are added, because the
            // names given to AddContentTemplate have to match placeholders in that master.
            MasterPageFile = "/Views/Shared/CompetitionAdmin.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Competition_Css", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Competition_Css)));
            AddContentTemplate("Calvanex_Competition_Content", new System.Web.UI.CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(this.Render_Calvanex_Competition_Content)));
            // Turns on request validation, so form, query string and cookie values are checked for
            // markup when they are read.
            Request.ValidateInput();
        }

        private void Render_Calvanex_Competition_Css(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("\n    <style>\n        .hide-elements {\n            display: none;\n        }\n    </style>\n");
        }

        private void Render_Calvanex_Competition_Content(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            @__output.Write("   \n    ");
            Html.EnableClientValidation();
            // The multipart/form-data enctype lets the form carry file uploads, and autocomplete
            // off stops the browser from prefilling fields.
            using(Html.BeginForm("Save", "CompetitionSettings", FormMethod.Post, new
    {
        enctype = "multipart/form-data",
        id = "competitionForm",
        autocomplete = "off"
    }))
    {
                // The child action's output is written inside the using block, so its fields fall
                // between the form's opening and closing tags; disposing the form writes the
                // closing tag.
                Html.RenderAction("CompetitionSettingsForm");
            }
        }
    }
}
#pragma warning restore 1591
