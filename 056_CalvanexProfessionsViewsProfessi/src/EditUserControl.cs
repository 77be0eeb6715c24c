/*
 * Renders the profession edit form for a ProfessionEditViewModel as a two-column table inside an
 * HTML form that posts to the Edit action of the Profession controller. When ASP.NET initializes
 * the control, FrameworkInitialize builds an empty control tree and installs __RenderTree as the
 * render delegate, so all markup comes from that one method at render time. __RenderTree mixes
 * literal HTML writes with MVC HTML helpers. Each row pairs a label, a validation message slot and
 * an input whose data-bind attribute links it to a client-side view model. Two rows add briefing
 * pickers from Html.VirtualScrolling beside hidden fields that carry the posted values.
 */
namespace Calvanex.Professions.Views.Profession
{
    using Calvanex.Briefing.Domain.Entities;
    using Calvanex.Professions.ViewModels;
    using Calvanex.Professions.I18N;
    using Calvanex.UI.LearningCenter.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;

    using Calvanex.Core.Mvc;

    
    
    /// <summary>
    /// The base class fixes the model type to ProfessionEditViewModel, so Html is typed to it and
    /// every m =&gt; ... expression below is checked against that type.
    /// </summary>
    public class EditUserControl : CalvanexViewUserControl<Calvanex.Professions.ViewModels.ProfessionEditViewModel>
    {
        /// <summary>
        /// Shared by all instances: the first constructor call sets it to true, and nothing in this
        /// class sets it back.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer in FrameworkInitialize; being static, one value
        /// serves every instance.
        /// </summary>
        private static object @__stringResource;
        /// <summary>
        /// Backing store for AutoHandlers; being static, a value set through one instance is seen
        /// by all of them.
        /// </summary>
        private static int __autoHandlers;
        
        public EditUserControl()
        {
            // Fixes the control's app-relative path, against which TemplateControl resolves
            // relative URLs such as ~/ paths.
            this.AppRelativeVirtualPath = "~/Views/Profession/Edit.ascx";
            if ((EditUserControl.@__initialized == false))
            {
                EditUserControl.@__initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers
        {
            get
            {
                return EditUserControl.__autoHandlers;
            }
            set
            {
                EditUserControl.__autoHandlers = value;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        protected DefaultProfile Profile
        {
            get
            {
                // Casts the request's profile, so if Context.Profile holds a ProfileBase of
                // another type the cast throws InvalidCastException.
                return ((DefaultProfile)(this.Context.Profile));
            }
        }
        
        #pragma warning disable 1591

        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer)
        {
            
            #line 1 "Views/Profession/Edit.ascx"

			// Runs before BeginForm so that the form it opens has client validation turned on for
			// the validation slots written inside it.
			Html.EnableClientValidation();
			// Disposing the form at the end of the using block writes the closing form tag, so
			// every row written inside the block lands within the posted form.
			using (Html.BeginForm("Edit", "Profession"))
			{
            
            #line default
            #line hidden
            
            #line 2 "Views/Profession/Edit.ascx"
            // Round-trips the entity Id as a hidden input so the Edit POST can tell which record
            // to update; data-bind keeps it in step with the client-side Id.
            @__output.Write((Html.HiddenFor(m => m.Id, new Dictionary<string,object>() {{"data-bind", @"value: Id"}})));
            
            #line default
            #line hidden
            @__output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th class=\"" +
                    "white-space-normal\">");
            
            #line 6 "Views/Profession/Edit.ascx"
            // The label text comes from the nested Profession.Name metadata, while the input and
            // its validation slot use the flat ProfessionName property, so the label and the
            // posted field come from different model members.
            @__output.Write((Html.LabelFor( m => m.Profession.Name)));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 8 "Views/Profession/Edit.ascx"
            @__output.Write((Html.ValidationMessageFor(m => m.ProfessionName)));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                ");
            
            #line 9 "Views/Profession/Edit.ascx"
            // The explicit id replaces the default one derived from the property name. The attr
            // binding sets readonly while the client-side ProfessionNameIsLocked is true, and a
            // readonly input is still submitted, so a locked name still posts.
            @__output.Write((Html.TextBoxFor(m => m.ProfessionName, new Dictionary<string,object>() {{"id", @"profession-name-field-id"}, {"data-bind", @"value: Name, attr: { readonly: ProfessionNameIsLocked }"}})));
            
            #line default
            #line hidden
            @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line 13 "Views/Profession/Edit.ascx"
            @__output.Write((Html.LabelFor( m => m.Profession.AlternativeName)));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 15 "Views/Profession/Edit.ascx"
            @__output.Write((Html.ValidationMessageFor(m => m.ProfessionAlternativeName)));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                ");
            
            #line 16 "Views/Profession/Edit.ascx"
            @__output.Write((Html.TextBoxFor(m => m.ProfessionAlternativeName, new Dictionary<string,object>() {{"id", @"profession-alternative-name-field-id"}, {"data-bind", @"value: AlternativeName"}})));
            
            #line default
            #line hidden
            @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th class=\"" +
                    "white-space-normal\">");
            
            #line 20 "Views/Profession/Edit.ascx"
            @__output.Write((Html.LabelFor( m => m.SubdivisionsList)));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 22 "Views/Profession/Edit.ascx"
            // This slot shows errors keyed to Profession.Subdivisions, while the textbox posts
            // SubdivisionsList, so a model error must be added under the former key to appear
            // here.
            @__output.Write((Html.ValidationMessageFor(m => m.Profession.Subdivisions)));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                ");
            
            #line 23 "Views/Profession/Edit.ascx"
            @__output.Write((Html.TextBoxFor(m => m.SubdivisionsList, new Dictionary<string,object>() {{"id", @"selected-subdivisions-id"}, {"data-bind", @"value: SubdivisionsList"}})));
            
            #line default
            #line hidden
            @__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th class=\"" +
                    "white-space-normal\">");
            
            #line 27 "Views/Profession/Edit.ascx"
            @__output.Write((Html.LabelFor( m => m.BriefingsList)));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td class=\"virtual-scrolling-view\">\n                ");
            
            #line 29 "Views/Profession/Edit.ascx"
            // The posted BriefingsList value comes from this hidden input, whose explicit id
            // matches the property name; data-bind keeps it in step with the client model.
            @__output.Write((Html.HiddenFor(m => m.BriefingsList, new Dictionary<string,object>() {{"id", @"BriefingsList"}, {"data-bind", @"value: BriefingsList"}})));
            
            #line default
            #line hidden
            @__output.Write("\n                <div id=\"scrolling-briefings-validation\" class=\"calvanex-validation-error" +
                    "\">");
            
            #line 30 "Views/Profession/Edit.ascx"
            @__output.Write((Html.ValidationMessageFor(m => m.BriefingsList)));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                ");
            
            #line 31 "Views/Profession/Edit.ascx"
            // Called as a statement: unlike the helpers around it, its return value is not passed
            // to __output. Id and ButtonLinkId give the picker and its button fixed element ids,
            // and Locale takes the current UI culture name, for example en-US under an English
            // (United States) culture.
            Html.VirtualScrolling<ProfessionEditViewModel>(new ScrollingOptions 
                {
                    Id = "scrolling-briefings-view",
                    ButtonLinkId = "scrolling-briefings-btn",
                    ButtonLinkTitle = Calvanex.Professions.I18N.Profession.ChooseBriefingsBtn,
                    ViewOnly = true,
                    ShowValues = true,
                    Locale = CultureInfo.CurrentUICulture.Name,
                    Height = 300,
                    Width = 475
                });
            
            #line default
            #line hidden
            @__output.Write("</td>\n        </tr>\n        <tr>\n            <th class=\"" +
                    "white-space-normal\">");
            
            #line 36 "Views/Profession/Edit.ascx"
            @__output.Write((Html.LabelFor( m => m.PreshiftBriefing)));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td class=\"virtual-scrolling-view\">\n                ");
            
            #line 38 "Views/Profession/Edit.ascx"
            // Follows the briefings row pattern with its own hidden PreshiftBriefing input,
            // validation slot id and picker ids, so the two pickers on the page get distinct
            // element ids.
            @__output.Write((Html.HiddenFor(m => m.PreshiftBriefing, new Dictionary<string,object>() {{"id", @"PreshiftBriefing"}, {"data-bind", @"value: PreshiftBriefing"}})));
            
            #line default
            #line hidden
            @__output.Write("\n                <div id=\"scrolling-preshift-briefing-validation\" class=\"calvanex-valida" +
                    "tion-error\">");
            
            #line 39 "Views/Profession/Edit.ascx"
            @__output.Write((Html.ValidationMessageFor(m => m.PreshiftBriefing)));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                ");
            
            #line 40 "Views/Profession/Edit.ascx"
            // Differs from the first picker only in its ids and in using the singular
            // ChooseBriefingBtn title; the size and flags are the same.
            Html.VirtualScrolling<ProfessionEditViewModel>(new ScrollingOptions 
                {
                    Id = "scrolling-preshift-briefing-view",
                    ButtonLinkId = "scrolling-preshift-briefing-btn",
                    ButtonLinkTitle = Calvanex.Professions.I18N.Profession.ChooseBriefingBtn,
                    ViewOnly = true,
                    ShowValues = true,
                    Locale = CultureInfo.CurrentUICulture.Name,
                    Height = 300,
                    Width = 475
                });
            
            #line default
            #line hidden
            @__output.Write("</td>\n        </tr>\n        <tr class=\"last\">\n            <th class=\"" +
                    "white-space-normal\">");
            
            #line 47 "Views/Profession/Edit.ascx"
            @__output.Write((Html.LabelFor( m => m.PreshiftBriefingQuestionsCount)));
            
            #line default
            #line hidden
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line 49 "Views/Profession/Edit.ascx"
            @__output.Write((Html.ValidationMessageFor(m => m.PreshiftBriefingQuestionsCount)));
            
            #line default
            #line hidden
            @__output.Write("</div>\n                ");
            
            #line 50 "Views/Profession/Edit.ascx"
            // With no explicit id, TextBoxFor uses the property name
            // PreshiftBriefingQuestionsCount as both the id and the name of the input.
            @__output.Write((Html.TextBoxFor(m => m.PreshiftBriefingQuestionsCount, new Dictionary<string,object>() {{"data-bind", @"value: PreshiftBriefingQuestionsCount"}})));
            
            #line default
            #line hidden
            @__output.Write("\n            </td>\n        </tr>\n    </table>\n");
            
            #line 54 "Views/Profession/Edit.ascx"

			}
			
            #line default
            #line hidden
            // Written after the using block has closed the form, so this tab falls outside it.
            @__output.Write("\t");
        }

        #pragma warning restore 1591

        private void @__BuildControlTree(EditUserControl @__ctrl)
        {
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Registers the static string resource at offset 0 before the control tree is built.
            this.SetStringResourcePointer(@__stringResource, 0);
            // The tree builder adds no child controls, so the render delegate is the only source
            // of output.
            this.@__BuildControlTree(this);
            // From here on, rendering the control calls __RenderTree with the output writer
            // instead of rendering child controls.
            this.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
    }
}
