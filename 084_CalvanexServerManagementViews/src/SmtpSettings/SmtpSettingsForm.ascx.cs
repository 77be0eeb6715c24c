/*
 * Renders an SMTP settings edit form for a SmtpSettingsViewModel as raw HTML. FrameworkInitialize
 * hands __RenderTree to the page framework as this control's render delegate, so rendering is one
 * pass of writes in a fixed order. That pass writes the hidden Id and Name, then a table of
 * labelled inputs, each with its validation message just above it. Then come a Save submit button
 * and a jQuery startup script. The transport row is written only when Model.CanChangeTransport is
 * true, and three rows are shown or hidden in the browser by the currentOnly4SMTP binding. The
 * static fields are shared by every instance of the control.
 */
using System.Collections.Generic;
using System.Web.Mvc.Html;
using Calvanex.Core.Mvc;

namespace Calvanex.ServerManagement.Views.SmtpSettings {
    
    
    /// <summary>
    /// A view user control typed to SmtpSettingsViewModel, so every Html helper below reads its
    /// property names and current values from that model.
    /// </summary>
    public class SmtpSettingsFormUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel> {
        
        private static bool __initialized;

        /// <summary>
        ///預設函式</summary>
        public SmtpSettingsFormUserControl() {
            // Virtual path lookups and relative URL resolution done by this control use this path
            // as their base.
            this.AppRelativeVirtualPath = "~/Views/SmtpSettings/SmtpSettingsForm.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        private static global::System.Object __stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so one value is shared by all instances across
        /// requests.
        /// </summary>
        private static int __autoHandlers;

        [global::System.Obsolete]
        protected override int AutoHandlers {
            get {
                // Reads and writes go to the shared static field rather than to per-instance
                // state.
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        /// <summary>
        ///ApplicationInstance 屬性。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Reads through Context, so it is only usable while a request is being processed.
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        ///Profile 屬性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A direct cast: a null profile gives null, while a profile of another type throws
                // InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        ///FrameworkInitialize 方法。
        ///</summary>
        protected override void FrameworkInitialize() {
            // Base initialization runs first so the control is fully set up before its render
            // delegate is attached below.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            // Without this call no render delegate is attached, and none of the markup in
            // __RenderTree would be written.
            this.__BuildControlTree(this);
        }
        
        /// <summary>
        /// Writes the whole form to the output in document order; each Html helper call emits its
        /// element with the model's current value and any ModelState errors.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
#line 1 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// The hidden Id and Name inputs put the record's identity into any enclosing form post, even
// though neither is editable here.
__output.Write(base.Html.HiddenFor(m => m.Id));

#line default
#line hidden
__output.Write("\n");

#line 2 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.HiddenFor(m => m.Name));

#line default
#line hidden
__output.Write("\n\n<h1>");

#line 4 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(Calvanex.ServerManagement.I18N.SmtpSettings.BaseSettings);

#line default
#line hidden
__output.Write("</h1>\n<div class=\"block\">\n    <table class=\"form-table\">\n        <tr class=\"first\">\n             <th>");
#line 7 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.ServerName));

#line default
#line hidden
__output.Write("</th>\n             <td>\n                 <div class=\"calvanex-validation-error\">");
#line 9 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.ServerName));

#line default
#line hidden
__output.Write("</div>\n                 <div>");
#line 10 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// MVC turns the underscore in data_bind into a hyphen, so the browser receives a data-bind
// attribute that sets the placeholder from currentMSExchangeHostnamePlaceholder.
__output.Write(base.Html.TextBoxFor(m => m.ServerName, new { data_bind = "attr: { placeholder: currentMSExchangeHostnamePlaceholder}" }));

#line default
#line hidden
__output.Write("</div>\n             </td>\n        </tr>\n\n        ");
#line 13 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
 // When CanChangeTransport is false the whole TransportType row is omitted, so that field is
 // neither shown nor posted.
 if (this.Model.CanChangeTransport)
          {

#line default
#line hidden
__output.Write("<tr>\n                <th>");
#line 15 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.TransportType));

#line default
#line hidden
__output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
#line 17 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.TransportType));

#line default
#line hidden
__output.Write("</div>\n                    <div>\n                        ");
#line 19 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// No item list is passed, so MVC looks up a ViewData entry named TransportType holding the
// SelectListItem collection and throws if none exists. The dictionary key is written literally as
// data-bind because no underscore conversion applies to dictionaries.
__output.Write(Html.DropDownListFor(m => m.TransportType, new Dictionary<string, object>
                                                                                 {
                                                                                     { "class", "notify-option-combobox" },
                                                                                     {"data-bind", "value: currentSmtpSettings().TransportType"}
                                                                                 }));

#line default
#line hidden
__output.Write("\n                    </div>\n                </td>\n            </tr>\n        ");
#line 23 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
          }

#line default
#line hidden
// The port row is shown or hidden in the browser by the currentOnly4SMTP binding; it is still
// written to the page either way. The UseSsl and SenderEmail rows work the same way.
__output.Write("<tr data-bind=\"visible: currentOnly4SMTP\">\n            <th>");
#line 24 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.ServerPort));

#line default
#line hidden
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 26 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.ServerPort));

#line default
#line hidden
__output.Write("</div>\n                <div>");
#line 27 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.TextBoxFor(m => m.ServerPort));

#line default
#line hidden
__output.Write("</div>\n            </td>\n        </tr>\n        <tr data-bind=\"visible: currentOnly4SMTP\">\n            <th>");
#line 30 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.UseSsl));

#line default
#line hidden
__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
#line 32 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.UseSsl));

#line default
#line hidden
__output.Write("</div>\n                <div>");
#line 33 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// MVC's CheckBoxFor also writes a hidden false input, so an unchecked box still posts a value for
// UseSsl.
__output.Write(base.Html.CheckBoxFor(m => m.UseSsl));

#line default
#line hidden
__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 36 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.NotifyOption));

#line default
#line hidden
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 38 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.NotifyOption));

#line default
#line hidden
__output.Write("</div>\n                <div>\n                    ");
#line 40 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// Like the transport list, this needs a ViewData entry named NotifyOption with the items. It
// shares the notify-option-combobox class, so the startup script converts both dropdowns.
__output.Write(Html.DropDownListFor(m => m.NotifyOption, new Dictionary<string, object>
                                                                         {
                                                                             { "class", "notify-option-combobox" }
                                                                         }));

#line default
#line hidden
__output.Write("\n                </div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 46 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.Upcoming));

#line default
#line hidden
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 48 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.Upcoming));

#line default
#line hidden
__output.Write("</div>\n                <div>");
#line 49 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// The explicit id replaces the one MVC would derive from the property name; the startup script
// finds this input by base-upcoming, so the two must match.
__output.Write(base.Html.TextBoxFor(m => m.Upcoming, new { multiple = "upcoming", id = "base-upcoming" }));

#line default
#line hidden
__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 52 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.Overdue));

#line default
#line hidden
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 54 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.Overdue));

#line default
#line hidden
__output.Write("</div>\n                <div>");
#line 55 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.TextBoxFor(m => m.Overdue));

#line default
#line hidden
__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 58 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.Login));

#line default
#line hidden
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 60 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.Login));

#line default
#line hidden
__output.Write("</div>\n                <div>\n                    ");
#line 62 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// The placeholder text comes from the localized resource, so it follows the current UI culture.
__output.Write(base.Html.TextBoxFor(m => m.Login, new { placeholder = Calvanex.ServerManagement.I18N.SmtpSettings.LoginPlaceholder }));

#line default
#line hidden
__output.Write("\n                </div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
#line 66 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.Password));

#line default
#line hidden
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 68 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.Password));

#line default
#line hidden
__output.Write("</div>\n                <div>");
#line 69 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// The type attribute given here takes the place of the default text type, so the input is masked
// in the browser.
__output.Write(base.Html.TextBoxFor(m => m.Password, new { type = "password" }));

#line default
#line hidden
__output.Write("</div>\n            </td>\n        </tr>\n        <tr data-bind=\"visible: currentOnly4SMTP\">\n            <th>");
#line 72 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.SenderEmail));

#line default
#line hidden
__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
#line 74 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.SenderEmail));

#line default
#line hidden
__output.Write("</div>\n                <div>");
#line 75 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.TextBoxFor(m => m.SenderEmail));

#line default
#line hidden
__output.Write("</div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
#line 78 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.LabelFor(m => m.IsCurrent));

#line default
#line hidden
__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
#line 80 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
__output.Write(base.Html.ValidationMessageFor(m => m.IsCurrent));

#line default
#line hidden
__output.Write("</div>\n                <div>");
#line 81 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// IsCurrent is a plain checkbox with the same hidden false companion as UseSsl.
__output.Write(base.Html.CheckBoxFor(m => m.IsCurrent));

#line default
#line hidden
__output.Write("</div>\n            </td>\n        </tr>\n    </table>\n</div>\n</br>\n\n<button class=\"calvanex-button\" id=\"email-submit-button\" type=\"submit\">");
#line 87 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
// The button label comes from a platform-wide localized resource rather than from the SMTP
// settings resources.
__output.Write(Calvanex.I18N.PlatformShared.Save);

#line default
#line hidden
// The script runs when the DOM is ready, after the button above exists. $("button") matches every
// button on the page, not only this one. The submit element is passed to the multiple plugin on
// the Upcoming input as its submitButton option.
__output.Write("</button>\n\n<script type=\"text/javascript\">\n    $(function () {\n        $(\"button\").olimpbutton();\n        $(\".notify-option-combobox\").combobox();\n        var submit = $(\"#email-submit-button\")[0];\n        $(\"#base-upcoming\").multiple({\n            submitButton: submit\n        });\n    });\n</script>");
        }
        
        private void __BuildControlTree(SmtpSettingsFormUserControl __ctrl) {
            // Registering the delegate makes rendering call __RenderTree instead of rendering
            // child controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
    }
}
