/*
 * Renders the edit form for one set of SMTP settings from an SmtpSettingsViewModel and writes it
 * as HTML through a render delegate instead of child controls. FrameworkInitialize calls
 * __BuildControlTree, which registers __RenderTree, so each time the control renders, __RenderTree
 * writes the form fields, their validation slots and a startup script in a fixed order. Most
 * inputs carry data-bind attributes that point at currentEditFormSmtpSettings(), so a client-side
 * binding layer can fill and read them. The instances share only the static fields, which hold
 * flags and counters for the whole type.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.SmtpSettings
{
    #line 1 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
    using System;
    
    #line default
    #line hidden
    using System.Collections.Generic;
    using System.Net;
    using System.Web;
    using System.Web.Hosting;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex;
    
    #line 4 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
    using Calvanex.Briefing.Domain.NotPersisted;
    
    #line default
    #line hidden
    using Calvanex.Core;
    using Calvanex.Core.Cluster;
    using Calvanex.Core.Cluster.Local;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;
    
    #line 5 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
    using Calvanex.ServerManagement.I18N;
    
    #line default
    #line hidden
    using Calvanex.ServerManagement.ViewModels;
    using Calvanex.UI.Mvc;
    
    
    /// <summary>
    /// Strongly typed user control whose Model is an SmtpSettingsViewModel, so every Html.*For
    /// expression below reads a property of that view model.
    /// </summary>
    public class EditSmtpSettingsUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel>
    {
        
        #line hidden
        /// <summary>
        /// Sets the virtual path of the markup that this control renders on every instance. It sets
        /// the static __initialized flag once per type, and it stays set for all later instances.
        /// </summary>
        public EditSmtpSettingsUserControl()
        {
            this.AppRelativeVirtualPath = "~/Views/SmtpSettings/EditSmtpSettings.ascx";
            if ((global::Calvanex.ServerManagement.Views.SmtpSettings.EditSmtpSettingsUserControl.__initialized == false))
            {
                global::Calvanex.ServerManagement.Views.SmtpSettings.EditSmtpSettingsUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes a static field, so a value set through any instance is seen by every
        /// instance of this control.
        /// </summary>
        [System.Obsolete(@"The field was marked as obsolete in Aspx file.")]
        protected override int AutoHandlers
        {
            get
            {
                return global::Calvanex.ServerManagement.Views.SmtpSettings.EditSmtpSettingsUserControl.__autoHandlers;
            }
            set
            {
                global::Calvanex.ServerManagement.Views.SmtpSettings.EditSmtpSettingsUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Returns the HttpApplication that serves the current request, taken from Context. It is
        /// only usable while a request context exists.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Explicit cast of the request profile. If Context.Profile is a different, incompatible
        /// type, the getter throws InvalidCastException instead of returning null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Static, so it records initialisation for the type as a whole, not for each control
        /// instance.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Passed to SetStringResourcePointer with offset 0 in FrameworkInitialize.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers, shared by all instances.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Its signature matches the RenderMethod delegate. All output goes to __output in the same
        /// order as the markup, so moving a Write call moves that fragment in the page.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            #line 8 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
            // The using block closes the form when it is disposed. Every field written inside the
            // braces therefore falls inside the form that posts to the Save action of
            // SmtpSettings, and the script written after the block comes after the closing form
            // tag.
            using (Html.BeginForm("Save", "SmtpSettings", FormMethod.Post, new { @id="smtp-settings-dialog-form"})) {
                
                // The Id travels in a hidden field bound to currentEditFormSmtpSettings().Id.
                // Without it, a posted Save could not tell which settings record was edited.
                __output.Write(Html.HiddenFor(model => model.Id, new { data_bind= "value: currentEditFormSmtpSettings().Id" }));
                
// The error banner shows only while currentError has a non-empty length, and its text comes from
// the same value. An empty string keeps it hidden.
__output.Write("\n    <div style=\"color:red; text-align:center; padding-bottom:5px;\" data-bind=\"visible: (curr" +
"entError().length > 0) , text: currentError\"></div>\n    <table class=\"form-table" +
"\">\n        <tr class=\"first\">\n            <th>");
                
                #line 11 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.Name));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 12 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.Name));
                
__output.Write("</div>\n                ");
                
                #line 13 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // MVC turns the underscore in data_bind into a hyphen, so the input gets a
                // data-bind attribute. Most fields below use the same pattern.
                __output.Write(Html.TextBoxFor(model=>model.Name, new
                           {
                               data_bind= "value: currentEditFormSmtpSettings().Name"
                           }));
                
__output.Write("\n            </td>\n        </tr>\n        ");
                
                #line 18 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
// Either branch leaves a TransportType field in the form. If the transport can be changed, a
// dropdown is rendered. Otherwise a hidden input fixes the posted value to "SMTP", so the model
// binder always receives a transport type.
if (Model.CanChangeTransport) {
                    
__output.Write("<tr>\n                <th>");
                    
                    #line 19 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                    __output.Write(Html.LabelFor(model => model.TransportType));
                    
__output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\"" +
">");
                    
                    #line 21 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                    __output.Write(Html.ValidationMessageFor(model => model.TransportType));
                    
__output.Write("</div>\n                    <div>\n                        ");
                    
                    #line 23 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                    // The attributes are given as a dictionary with the literal key "data-bind",
                    // not as an anonymous object. The class notify-option-combobox marks this
                    // element for the combobox setup in the script at the end.
                    __output.Write(Html.DropDownListFor(model => model.TransportType, new Dictionary<string, object> { { "class", "notify-option-combobox" }, { "data-bind", "value: currentEditFormSmtpSettings().TransportType" } }));
                    
__output.Write("\n                    </div>\n                </td>\n            </tr>\n        ");
                    
                    #line 27 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                } else {
                    
// The hidden input hard-codes both name and id as TransportType, which matches the names the
// dropdown branch would produce, so the posted form has the same shape in both cases.
__output.Write("<input name=\"TransportType\" id=\"TransportType\" value=\"SMTP\" type=\"hidden\" />\n " +
"       ");
                    
                    #line 28 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                }
                
__output.Write("<tr>\n            <th>");
                
                #line 29 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.ServerName));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 30 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.ServerName));
                
__output.Write("</div>\n                ");
                
                #line 31 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // Besides the value, the placeholder attribute is bound on the client to
                // editMSExchangeHostnamePlaceholder, so the hint text can change without a new
                // render.
                __output.Write(Html.TextBoxFor(model=>model.ServerName, new { data_bind= "value: currentEditFormSmtpSettings().ServerName, attr: { placeholder: editMSExchangeHostnamePlaceholder}" }));
                
// The port row, like the other rows marked editOnly4SMTP, is always written by the server. Whether
// it shows is decided only on the client by the editOnly4SMTP binding.
__output.Write("\n            </td>\n        </tr>\n        <tr data-bind=\"visible: editOnly4SMTP\">" +
"\n            <th>");
                
                #line 33 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.ServerPort));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 34 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.ServerPort));
                
__output.Write("</div>\n                ");
                
                #line 35 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.TextBoxFor(model=>model.ServerPort, new { data_bind= "value: currentEditFormSmtpSettings().ServerPort" }));
                
__output.Write("\n            </td>\n        </tr>\n        <tr data-bind=\"visible: editOnly4SMTP\">" +
"\n            <th>");
                
                #line 37 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.UseSsl));
                
__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation" +
"-error\">");
                
                #line 38 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.UseSsl));
                
__output.Write("</div>\n                ");
                
                #line 39 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // CheckBoxFor writes a hidden false input next to the checkbox, so an unchecked
                // UseSsl still posts a value. Its client state is bound with checked, not value.
                __output.Write(Html.CheckBoxFor(model=>model.UseSsl, new { data_bind= "checked: currentEditFormSmtpSettings().UseSsl"}));
                
__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 42 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.NotifyOption));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 43 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.NotifyOption));
                
__output.Write("</div>\n                <div>\n                    ");
                
                #line 45 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // Uses the same combobox class and dictionary form as the TransportType dropdown,
                // so the startup script turns it into a combobox too.
                __output.Write(Html.DropDownListFor(model => model.NotifyOption, new Dictionary<string, object> { { "class", "notify-option-combobox" }, { "data-bind", "value: currentEditFormSmtpSettings().NotifyOption" } }));
                
__output.Write("\n                </div>\n            </td>\n        </tr>\n        <tr>\n        " +
"    <th>");
                
                #line 48 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.Upcoming));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 49 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.Upcoming));
                
__output.Write("</div>\n                <div>");
                
                #line 50 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // The id is overridden to edit-upcoming, which the startup script looks up to
                // attach the multiple widget. This field has no data-bind, so its initial value
                // comes only from the Model.
                __output.Write(Html.TextBoxFor(model=>model.Upcoming, new
                           {
                               @class= "upcoming",
                               id= "edit-upcoming"
                           }));
                
__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 56 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.Overdue));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 57 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.Overdue));
                
__output.Write("</div>\n                <div>");
                
                #line 58 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // No data-bind attribute, so Overdue is filled only from the server-side Model and
                // not from currentEditFormSmtpSettings().
                __output.Write(Html.TextBoxFor(model=>model.Overdue));
                
__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 61 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.Login));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 62 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.Login));
                
__output.Write("</div>\n                ");
                
                #line 63 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // Along with the binding, the placeholder text comes from
                // SmtpSettings.LoginPlaceholder when the control renders.
                __output.Write(Html.TextBoxFor(model=>model.Login, new
                           {
                               data_bind= "value: currentEditFormSmtpSettings().Login",
                               placeholder= SmtpSettings.LoginPlaceholder
                           }));
                
__output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                
                #line 70 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.Password));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 71 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.Password));
                
__output.Write("</div>\n                ");
                
                #line 72 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // A TextBoxFor whose type attribute is set to password, so the input is masked.
                // The value is still bound through currentEditFormSmtpSettings().Password.
                __output.Write(Html.TextBoxFor(model=>model.Password, new { data_bind = "value: currentEditFormSmtpSettings().Password", type= "password" }));
                
__output.Write("\n            </td>\n        </tr>\n        <tr data-bind=\"visible: editOnly4SMTP\">" +
"\n            <th>");
                
                #line 74 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.SenderEmail));
                
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                
                #line 75 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.SenderEmail));
                
__output.Write("</div>\n                <div>");
                
                #line 76 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // Like Overdue, SenderEmail has no data-bind, and its row is shown or hidden only
                // by editOnly4SMTP.
                __output.Write(Html.TextBoxFor(model=>model.SenderEmail));
                
__output.Write("</div>\n            </td>\n        </tr>\n" +
"        <tr class=\"last\">\n            <th>");
                
                #line 79 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.LabelFor(model=>model.IsCurrent));
                
__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation" +
"-error\">");
                
                #line 80 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                __output.Write(Html.ValidationMessageFor(model=>model.IsCurrent));
                
__output.Write("</div>\n                ");
                
                #line 81 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
                // Closes the table with the IsCurrent flag. As with UseSsl, the checkbox posts
                // through MVC's hidden companion input and is bound with checked.
                __output.Write(Html.CheckBoxFor(model=>model.IsCurrent, new { data_bind= "checked: currentEditFormSmtpSettings().IsCurrent"}));
                
__output.Write("\n            </td>\n        </tr>\n    </table>\n");
                
                #line 84 "..\..\Views\SmtpSettings\EditSmtpSettings.ascx"
            }
            
// Runs on DOM ready and turns every .notify-option-combobox into a combobox. It takes the first
// button in the parent of #smtp-settings-edit-dialog as the submit button for the multiple widget
// on #edit-upcoming. That dialog element is not in this markup, so it must exist around the
// rendered form. If it does not, parent()[0] and then editSubmit are undefined.
__output.Write("<script type=\"text/javascript\">\n    $(function () {\n        $(\".notify-option-" +
"combobox\").combobox();\n        var parent = $(\"#smtp-settings-edit-dialog\").parent(" +
")[0];\n        var editSubmit = $(parent).find(\"button\")[0];\n        $(\"#edit-upcoming" +
"\").multiple({\n            submitButton: editSubmit\n        });\n    });\n</script>");
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Replaces ordinary child-control rendering with __RenderTree, so rendering this control
        /// runs that method against the page's HtmlTextWriter.
        /// </summary>
        private void __BuildControlTree(Calvanex.ServerManagement.Views.SmtpSettings.EditSmtpSettingsUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The order matters. Base initialisation runs first, then the string resource pointer is
        /// set, and then the render delegate is registered so that it is in place before the
        /// control renders.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Points the control's string resources at the shared static __stringResource,
            // starting at offset 0.
            base.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.SmtpSettings.EditSmtpSettingsUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
