/*
 * Renders the edit form for a normative test template as one HTML form that posts to the Save
 * action of the NormativeTest controller, with browser autocomplete turned off. Each table row
 * writes a label, a validation message and an input for one view-model property, and each input
 * carries a data-bind attribute that ties it to a client-side model field. Below the table, a div
 * declares a bound table for the topic distribution. The constructor records the control's virtual
 * path, then FrameworkInitialize registers __RenderTree as the render delegate, so all markup is
 * written when the control renders.
 */
#pragma warning disable 1591

namespace Calvanex.Normative.Views.NormativeTest
{
    using System.Web.Mvc.Html;

    /// <summary>
    /// The control is typed to NormativeTestEditViewModel, so Model and the lambda helpers such as
    /// LabelFor(m =&gt; m.TemplateName) resolve against that view model.
    /// </summary>
    public class EditUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Normative.ViewModels.NormativeTestEditViewModel>
    {
        #region Helpers

        #line hidden

        /// <summary>
        /// The value is kept in the static field __autoHandlers, so a set on one instance is seen
        /// by every instance of this control.
        /// </summary>
        [System.Obsolete]
        protected override int AutoHandlers
        {
            set
            {
                __autoHandlers = value;
            }
            
            
            get
            {
                return __autoHandlers;
            }
        }
        
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if the configured profile object is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        #endregion
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            // Disposing the MvcForm at the end of the using block writes the closing form tag, so
            // every write inside the block lands inside the form; the anonymous object becomes the
            // autocomplete="off" attribute.
            using (Html.BeginForm("Save", "NormativeTest", System.Web.Mvc.FormMethod.Post, new { autocomplete = "off" })) {
                
            #line 2 "..\..\NormativeTest\Edit.ascx"
            // A dictionary is used here because "data-bind" contains a hyphen and cannot be a
            // property name of an anonymous object.
            __output.Write(Html.Hidden("Id", "0", new System.Collections.Generic.Dictionary<string, object> {{"data-bind", "value: Id"}}));
            
            #line default
            #line hidden
            __output.Write("\n\n\t<table class=\"form-table\">\n\t\t<tr class=\"first\">\t\t\t\t\t\t\n\t\t\t<th>");
            
            #line 5 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.TemplateName));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"validation-message\">");
            
            #line 6 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.TemplateName));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t");
            
            #line 7 "..\..\NormativeTest\Edit.ascx"
            // MVC turns the underscore in data_bind into a hyphen, giving data-bind="value: Name";
            // the client field is Name even though the server property is TemplateName.
            __output.Write(Html.TextBoxFor(m => m.TemplateName, new { data_bind = "value: Name" }));
            
            #line default
            #line hidden
            __output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n        <tr>\t\t\t\t\t\t\n\t\t\t<th>");
            
            #line 10 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.TemplateCode));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"validation-message\">");
            
            #line 11 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.TemplateCode));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t");
            
            #line 12 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.TextBoxFor(m => m.TemplateCode, new { data_bind = "value: Code" }));
            
            #line default
            #line hidden
            __output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
            
            #line 15 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.SelectionId));
            
            #line default
            #line hidden
            // The SelectionId and ProfessionName rows use the calvanex-validation-error class,
            // while the other rows use validation-message.
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">");
            
            #line 16 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.SelectionId));
            
            #line default
            #line hidden
            __output.Write("</div>\n\t\t\t\t");
            
            #line 17 "..\..\NormativeTest\Edit.ascx"
            // Options come from Model.Selections, with the localized ChooseSelection text as a
            // first option that has an empty value; the explicit id replaces the default id
            // "SelectionId".
            __output.Write(Html.DropDownListFor(m => m.SelectionId, Model.Selections, Calvanex.I18N.Calvanex.NormativeTest.ChooseSelection, new { id = "selection-from-list", data_bind = "value: SelectionId" }));
            
            #line default
            #line hidden
            __output.Write("\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
            
            #line 20 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.ProfessionName));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"calvanex-validation-error\">\n\t\t\t\t\t");
            
            #line 22 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.ProfessionName));
            
            #line default
            #line hidden
            __output.Write("\n\t\t\t\t</div>\n\t\t\t\t<div>\n\t\t\t\t\t");
            
            #line 24 "..\..\NormativeTest\Edit.ascx"
            // The explicit id "profession-name" replaces the default id, and the inline style
            // fixes the box width at 130px.
            __output.Write(Html.TextBoxFor(m => m.ProfessionName, new { id = "profession-name", style = "width: 130px;", data_bind = "value: ProfessionName" }));
            
            #line default
            #line hidden
            __output.Write("\t\t\t\t\t\t\t\t\t\t\n\t\t\t\t</div>\n\t\t\t</td>\n\t\t</tr>\t\n\t\t<tr>\t\t\t\t\t\t\n\t\t\t<th>");
            
            #line 29 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.TicketsAmount));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"validation-message\">\n\t\t\t\t\t");
            
            #line 31 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.TicketsAmount));
            
            #line default
            #line hidden
            __output.Write("\n\t\t\t\t</div>\n\t\t\t\t");
            
            #line 33 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.TextBoxFor(m => m.TicketsAmount, new { data_bind = "value: TicketsAmount" }));
            
            #line default
            #line hidden
            __output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\t\n\t\t<tr>\t\t\t\t\t\t\n\t\t\t<th>");
            
            #line 37 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.QuestionsInTicket));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"validation-message\">\n\t\t\t\t");
            
            #line 39 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.QuestionsInTicket));
            
            #line default
            #line hidden
            __output.Write("\n\t\t\t\t</div>\n\t\t\t\t");
            
            #line 41 "..\..\NormativeTest\Edit.ascx"
            // The client field name differs from the server one: QuestionsInTicket is bound to
            // TicketSize.
            __output.Write(Html.TextBoxFor(m => m.QuestionsInTicket, new { data_bind = "value: TicketSize" }));
            
            #line default
            #line hidden
            __output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\n\t\t<tr>\t\t\t\t\t\t\n\t\t\t<th>");
            
            #line 44 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.LabelFor(m => m.AllowedMistakesCount));
            
            #line default
            #line hidden
            __output.Write("</th>\n\t\t\t<td>\n\t\t\t\t<div class=\"validation-message\">\n\t\t\t\t");
            
            #line 46 "..\..\NormativeTest\Edit.ascx"
            __output.Write(Html.ValidationMessageFor(m => m.AllowedMistakesCount));
            
            #line default
            #line hidden
            __output.Write("\n\t\t\t\t</div>\n\t\t\t\t");
            
            #line 48 "..\..\NormativeTest\Edit.ascx"
            // AllowedMistakesCount is bound to the client field MaxErrors.
            __output.Write(Html.TextBoxFor(m => m.AllowedMistakesCount, new { data_bind = "value: MaxErrors" }));
            
            #line default
            #line hidden
            // This closes the table and writes an empty percentage-validation div for messages,
            // then opens the topics-distribution div, whose binding turns off paging and sorting
            // and begins the column list.
            __output.Write("\t\t\t\t\n\t\t\t</td>\n\t\t</tr>\t\n\t</table>\t\n\n\t<div id=\"percentage-validation\" class=\"validation-message\"></div>\n\t\n\t<div style=\"margin-top: 6px;\" id=\"topics-distribution\" data-bind=\"\r\n\t\ttable: { paging: false, sorting: false },\r\n\t\ttableColumns: [\r\n\t\t\t{ name: \'Name\', caption: \'");
            
            #line 55 "..\..\NormativeTest\Edit.ascx"
            // Captions go into a single-quoted string inside the data-bind attribute, so they are
            // encoded for the script string and then for the attribute.
            __output.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.NormativeTest.TopicName)));
            
            #line default
            #line hidden
            __output.Write("\', templateId: \'topic-name\' },\r\n\t\t\t{ name: \'Percent\', caption: \'");
            
            #line 56 "..\..\NormativeTest\Edit.ascx"
            // The Percent column caption gets the same two-step encoding as the Name caption and
            // is written into its own single-quoted string.
            __output.Write(System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(Calvanex.I18N.Calvanex.NormativeTest.PercentTemplate)));
            
            #line default
            #line hidden
            // The two columns render through the templates topic-name and percent-template, and
            // the table rows come from the client field Distribution.
            __output.Write("\', templateId: \'percent-template\' }],\r\n\t\ttableData: Distribution\">\n\t</div>\n");
            
            #line 58 "..\..\NormativeTest\Edit.ascx"
            }
            
            #line default
            #line hidden
            // This write runs after the using block has closed the form, so these newlines fall
            // outside it.
            __output.Write("\n\n");
        }
        
        #pragma warning restore 1591

        /// <summary>
        /// Setting the render delegate makes the control call __RenderTree when it renders, instead
        /// of rendering a child control collection.
        /// </summary>
        private void __BuildControlTree(Calvanex.Normative.Views.NormativeTest.EditUserControl __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The base initialization runs first; then the string resource pointer is set, and only
        /// then is the render delegate attached.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // The static __stringResource object is passed with offset 0 and is shared by all
            // instances.
            SetStringResourcePointer(@__stringResource, 0);
            __BuildControlTree(this);
        }
        
        static EditUserControl()
        {
        }

        /// <summary>
        /// This static flag is set to true by the first constructor call and then stays true for
        /// every later instance.
        /// </summary>
        private static bool @__initialized;
        private static object @__stringResource;
        private static int __autoHandlers;
        /// <summary>
        /// Setting AppRelativeVirtualPath makes the control report
        /// "~/Views/NormativeTest/Edit.ascx" as its location.
        /// </summary>
        public EditUserControl()
        {
            AppRelativeVirtualPath = "~/Views/NormativeTest/Edit.ascx";
            if ((EditUserControl.@__initialized == false))
            {
                EditUserControl.@__initialized = true;
            }
        }
    }
}
#pragma warning restore 1591
