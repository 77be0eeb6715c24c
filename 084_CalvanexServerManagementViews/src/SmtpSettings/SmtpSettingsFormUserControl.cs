/*
 * Renders the SMTP settings edit form for a SmtpSettingsViewModel as one HTML fragment. The
 * fragment holds hidden Id and Name fields, a base-settings table (server, transport, port, SSL,
 * notification, schedule, credentials and node options), a notification-text table of subject and
 * salutation templates, a Save button and an inline jQuery script. FrameworkInitialize registers
 * __RenderTree as the render delegate, so all output is written in one ordered pass to the
 * HtmlTextWriter when the control renders. Three model values steer the output:
 * CanChangeTransport, IsDefaultNode, and ForAllNodes read through a cast to the SmtpSettings
 * entity. Warning 1591 (missing XML comment on a public member) is switched off for the whole file
 * and restored at its end.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.SmtpSettings {
    using System;
    using System.Collections.Generic;
    
    
    #line 1 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    
    
    #line 2 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using System.Net;
    
    #line default
    #line hidden
    using System.Net.Mail;
    
    
    #line 3 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    
    
    #line 4 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using System.Web.SessionState;
    
    #line default
    #line hidden
    
    
    #line 6 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using Calvanex;
    
    #line default
    #line hidden
    
    
    #line 7 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using Calvanex.Core;
    
    #line default
    #line hidden
    
    
    #line 8 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    
    
    #line 9 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    
    
    #line 10 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using Calvanex.Core.Mvc;
    
    #line default
    #line hidden
    
    
    #line 11 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    using Calvanex.Domain.Catalogue.Entities;
    
    #line 12 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using Calvanex.Domain.Catalogue.NonPersisted;
    
    #line default
    #line hidden
    
    
    #line 13 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using Calvanex.I18N;
    
    #line default
    #line hidden
    
    
    #line 14 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    
    
    #line 15 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using Calvanex.ServerManagement.ViewModels;
    
    #line default
    #line hidden
    
    
    #line 16 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    
    
    #line 17 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    
    
    #line 18 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    
    #line default
    #line hidden
    
    
    #line 19 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
    using Calvanex.UI.Mvc;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Typed on SmtpSettingsViewModel, so each m =&gt; m.X expression below must name a property of
    /// that view model. Model and Html are taken from the CalvanexViewUserControl base. Changing
    /// the view model type breaks every helper call and every read of Model in __RenderTree.
    /// </summary>
    public class SmtpSettingsFormUserControl : global::Calvanex.Core.Mvc.CalvanexViewUserControl<global::Calvanex.ServerManagement.ViewModels.SmtpSettingsViewModel> {
        
        /// <summary>
        /// Static, so one value is shared by every instance in the AppDomain. The first constructor
        /// run sets it to true, and from then on it stays true.
        /// </summary>
        private static bool @__initialized;
        
        #line hidden
        /// <summary>
        /// Static value passed to SetStringResourcePointer in FrameworkInitialize. Being static,
        /// the same reference serves every instance of this control.
        /// </summary>
        private static object @__stringResource;
        
        #line hidden
        /// <summary>
        /// Static backing store for AutoHandlers. A value set through any one instance is the value
        /// every other instance reads, rather than each control keeping its own.
        /// </summary>
        private static int @__autoHandlers;
        
        public SmtpSettingsFormUserControl() {
            // Setting AppRelativeVirtualPath first ties this control to its markup path, so
            // relative URLs it resolves are taken against ~/Views/SmtpSettings/.
            this.AppRelativeVirtualPath = "~/Views/SmtpSettings/SmtpSettingsForm.ascx";
            // The check and the set are not locked. Two threads constructing controls at once may
            // both pass the test, but both only write true, so the flag ends the same either way.
            if ((global::Calvanex.ServerManagement.Views.SmtpSettings.SmtpSettingsFormUserControl.@__initialized == false)) {
                global::Calvanex.ServerManagement.Views.SmtpSettings.SmtpSettingsFormUserControl.@__initialized = true;
            }
        }
        /// <summary>
        /// Marked obsolete but still overrides the base property. Reads and writes go to the shared
        /// static __autoHandlers rather than to per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.ServerManagement.Views.SmtpSettings.SmtpSettingsFormUserControl.@__autoHandlers;
            }
            set {
                global::Calvanex.ServerManagement.Views.SmtpSettings.SmtpSettingsFormUserControl.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Reaches the HttpApplication through this.Context. The control must therefore be inside a
        /// request when this is read; with no Context the property access throws
        /// NullReferenceException.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Uses a direct cast, so a profile object of any other type throws InvalidCastException. A
        /// null Context.Profile comes back as null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the entire fragment in document order straight to __output. Moving a Write call
        /// moves its markup, and the inline script at the end depends on that order. The method
        /// reads Model afresh on each render, so the three conditional blocks reflect the model
        /// current at render time.
        /// </summary>
        private void @__RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            
            #line 1 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // HiddenFor emits an input of type hidden named after Id and carrying its model value.
            // The record identity therefore travels with the post even though the form shows no
            // editor for it. It is written first, ahead of any visible field.
            @__output.Write(this.Html.HiddenFor(m => m.Id));
            
            #line default
            #line hidden
            
            #line 2 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Plain markup between helper calls is written as literal strings. Whitespace and
            // newlines here end up byte for byte in the response.
            @__output.Write("\n");
            
            #line default
            #line hidden
            
            #line 3 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Name has no visible editor anywhere in this form. It round-trips only through this
            // hidden input, so the posted value is the one the model had at render time.
            @__output.Write(this.Html.HiddenFor(m => m.Name));
            
            #line default
            #line hidden
            
            #line 4 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the first heading. Its text follows as a separate Write so that it can come
            // from the resource class.
            @__output.Write("\n\n<h1>");
            
            #line default
            #line hidden
            
            #line 6 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The resource string is written with Write, which does no HTML encoding. Any markup
            // in the BaseSettings text therefore reaches the page unchanged.
            @__output.Write(global::Calvanex.I18N.Calvanex.SmtpSettings.BaseSettings);
            
            #line default
            #line hidden
            
            #line 7 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the base-settings block and its form table. Every row from here on repeats one
            // pattern: a th holding the label, then a td holding a calvanex-validation-error div
            // followed by a div with the input.
            @__output.Write("</h1>\n<div class=\"block\">\n    <table class=\"form-table\">\n        <tr class=\"first\">\n             <th>");
            
            #line default
            #line hidden
            
            #line 10 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // LabelFor produces a label element whose text comes from ServerName's model metadata,
            // falling back to the property name.
            @__output.Write(this.Html.LabelFor(m => m.ServerName));
            
            #line default
            #line hidden
            
            #line 11 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Closes the label cell and opens the validation wrapper. The helper that follows
            // writes into this div.
            @__output.Write("</th>\n             <td>\n                 <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // ValidationMessageFor writes the ModelState error for ServerName after a failed post.
            // When there is no error it emits an empty message element, so the wrapper stays in
            // place with nothing visible in it.
            @__output.Write(this.Html.ValidationMessageFor(m => m.ServerName));
            
            #line default
            #line hidden
            
            #line 13 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Closes the validation wrapper and opens the div that holds the input.
            @__output.Write("</div>\n                 <div>");
            
            #line default
            #line hidden
            
            #line 14 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The anonymous property data_bind is emitted as the data-bind attribute, because MVC
            // turns underscores into hyphens in anonymous htmlAttributes. That binding takes the
            // placeholder from a client-side view model value. The explicit id server-name-setting
            // is the one the lock-down script later disables.
            @__output.Write(this.Html.TextBoxFor(m => m.ServerName, new { data_bind = "attr: { placeholder: currentMSExchangeHostnamePlaceholder}", id = "server-name-setting" }));
            
            #line default
            #line hidden
            
            #line 14 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the server-name row. The whitespace leading into the next row is written
            // whether or not the transport row follows.
            @__output.Write("</div>\n             </td>\n        </tr>\n\n        ");
            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // When CanChangeTransport is false, the whole transport row is skipped on the server.
            // It is absent from the page, not merely hidden, so no TransportType value is posted
            // from this form.
            if (Model.CanChangeTransport)
            {
                
                #line default
                #line hidden
                
                #line 20 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // First markup inside the CanChangeTransport block. It opens the transport row, which
            // has no class, unlike the first and last rows of the table.
            @__output.Write("<tr>\n                <th>");
            
            #line default
            #line hidden
            
            #line 21 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for TransportType, with text taken from its model metadata.
            @__output.Write(this.Html.LabelFor(m => m.TransportType));
            
            #line default
            #line hidden
            
            #line 22 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Starts the validation wrapper for the transport drop-down.
            @__output.Write("</th>\n                <td>\n                    <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for TransportType.
            @__output.Write(this.Html.ValidationMessageFor(m => m.TransportType));
            
            #line default
            #line hidden
            
            #line 24 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Leaves the validation div and opens the div holding the drop-down.
            @__output.Write("</div>\n                    <div>\n                        ");
            
            #line default
            #line hidden
            
            #line 26 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The attributes go in as a Dictionary, so the keys, including the hyphenated
            // data-bind, reach the tag unchanged. The data-bind value binding links the selection
            // to currentSmtpSettings().TransportType on the client. The notify-option-combobox
            // class brings this select under the combobox() call in the script. The id
            // transport-type-setting is targeted by the lock-down script.
            @__output.Write(this.Html.DropDownListFor(m => m.TransportType, new Dictionary<string, object> { { "class", "notify-option-combobox" }, { "data-bind", "value: currentSmtpSettings().TransportType" }, { "id", "transport-type-setting" } }));
            
            #line default
            #line hidden
            
            #line 28 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Closes the transport row. The closing brace after this ends the CanChangeTransport
            // block.
            @__output.Write("\n                    </div>\n                </td>\n            </tr>\n        ");
            
            #line default
            #line hidden
            
            #line 32 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            }
            
            #line default
            #line hidden
            
            #line 32 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // This row's visibility follows the client-side currentOnly4SMTP binding. Unlike the
            // server-side if blocks, the markup is always rendered, whatever the transport. The
            // same binding is used on the SSL and sender rows.
            @__output.Write("<tr data-bind=\"visible: currentOnly4SMTP\">\n            <th>");
            
            #line default
            #line hidden
            
            #line 33 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for ServerPort.
            @__output.Write(this.Html.LabelFor(m => m.ServerPort));
            
            #line default
            #line hidden
            
            #line 34 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the port field.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 36 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for ServerPort, for example a value that does not bind to
            // the property's type.
            @__output.Write(this.Html.ValidationMessageFor(m => m.ServerPort));
            
            #line default
            #line hidden
            
            #line 36 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the port text box.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 37 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Plain text box for the port. The id server-port-setting is the one the lock-down
            // script uses.
            @__output.Write(this.Html.TextBoxFor(m => m.ServerPort, new { id = "server-port-setting" }));
            
            #line default
            #line hidden
            
            #line 37 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the port row and opens the SSL row. The SSL row is tied to currentOnly4SMTP as
            // well, and its cell carries the checkbox class.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr data-bind=\"visible: currentOnly4SMTP\">\n            <th>");
            
            #line default
            #line hidden
            
            #line 41 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for UseSsl.
            @__output.Write(this.Html.LabelFor(m => m.UseSsl));
            
            #line default
            #line hidden
            
            #line 42 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the checkbox cell and its validation wrapper.
            @__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 44 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for UseSsl.
            @__output.Write(this.Html.ValidationMessageFor(m => m.UseSsl));
            
            #line default
            #line hidden
            
            #line 44 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the SSL checkbox.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 45 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // CheckBoxFor writes the checkbox followed by a hidden input of the same name with
            // value false, so an unchecked box still posts a value. Checked: the post carries true
            // and false, which MVC binds as true. Unchecked: only false is posted.
            @__output.Write(this.Html.CheckBoxFor(m => m.UseSsl, new { id = "use-ssl-setting" }));
            
            #line default
            #line hidden
            
            #line 45 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the SSL row and opens the NotifyOption row, which is always visible.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 49 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for NotifyOption.
            @__output.Write(this.Html.LabelFor(m => m.NotifyOption));
            
            #line default
            #line hidden
            
            #line 50 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for NotifyOption.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 52 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for NotifyOption.
            @__output.Write(this.Html.ValidationMessageFor(m => m.NotifyOption));
            
            #line default
            #line hidden
            
            #line 52 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the NotifyOption drop-down.
            @__output.Write("</div>\n                <div>\n                    ");
            
            #line default
            #line hidden
            
            #line 54 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Passes attributes as a Dictionary, like the transport list, but without a data-bind
            // entry, so this selection is not linked to the client-side model. It shares the
            // notify-option-combobox class and so also gets combobox() from the script.
            @__output.Write(this.Html.DropDownListFor(m => m.NotifyOption, new Dictionary<string, object> { { "class", "notify-option-combobox" }, { "id", "notify-option-setting" } }));
            
            #line default
            #line hidden
            
            #line 56 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the NotifyOption row and opens the row for including credentials in
            // notifications.
            @__output.Write("\n                </div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 60 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for IncludeLoginAndPasswordIntoNotifications.
            @__output.Write(this.Html.LabelFor(m => m.IncludeLoginAndPasswordIntoNotifications));
            
            #line default
            #line hidden
            
            #line 61 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Checkbox cell and its validation wrapper.
            @__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for IncludeLoginAndPasswordIntoNotifications.
            @__output.Write(this.Html.ValidationMessageFor(m => m.IncludeLoginAndPasswordIntoNotifications));
            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the include-credentials checkbox.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Checkbox with its hidden false companion, as with UseSsl. The id is disabled by the
            // lock-down script.
            @__output.Write(this.Html.CheckBoxFor(m => m.IncludeLoginAndPasswordIntoNotifications, new { id = "include-login-and-password-into-notifications-setting" }));
            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the credentials row and opens the Upcoming row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 68 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for Upcoming.
            @__output.Write(this.Html.LabelFor(m => m.Upcoming));
            
            #line default
            #line hidden
            
            #line 69 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for Upcoming.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 71 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for Upcoming.
            @__output.Write(this.Html.ValidationMessageFor(m => m.Upcoming));
            
            #line default
            #line hidden
            
            #line 71 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the Upcoming box.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // data_command is emitted as data-command="upcoming". The id base-upcoming is where
            // the script attaches multiple(), naming base-early-access-upcoming as its paired
            // control.
            @__output.Write(this.Html.TextBoxFor(m => m.Upcoming, new { data_command = "upcoming", id = "base-upcoming" }));
            
            #line default
            #line hidden
            
            #line 72 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the Upcoming row and opens the EarlyAccessUpcoming row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 76 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for EarlyAccessUpcoming.
            @__output.Write(this.Html.LabelFor(m => m.EarlyAccessUpcoming));
            
            #line default
            #line hidden
            
            #line 77 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for EarlyAccessUpcoming.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 79 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for EarlyAccessUpcoming.
            @__output.Write(this.Html.ValidationMessageFor(m => m.EarlyAccessUpcoming));
            
            #line default
            #line hidden
            
            #line 79 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the early-access box.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 80 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Carries the same data-command value as the Upcoming box. The script attaches
            // multiple() here too, pointing back at base-upcoming, so each box names the other.
            @__output.Write(this.Html.TextBoxFor(m => m.EarlyAccessUpcoming, new { data_command = "upcoming", id = "base-early-access-upcoming" }));
            
            #line default
            #line hidden
            
            #line 80 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the early-access row and opens the Overdue row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 84 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for Overdue.
            @__output.Write(this.Html.LabelFor(m => m.Overdue));
            
            #line default
            #line hidden
            
            #line 85 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for Overdue.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 87 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for Overdue.
            @__output.Write(this.Html.ValidationMessageFor(m => m.Overdue));
            
            #line default
            #line hidden
            
            #line 87 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the Overdue box.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 88 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Plain text box with no script plugin, unlike the two upcoming fields.
            @__output.Write(this.Html.TextBoxFor(m => m.Overdue, new { id = "overdue-setting" }));
            
            #line default
            #line hidden
            
            #line 88 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the Overdue row and opens the Login row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 92 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for Login.
            @__output.Write(this.Html.LabelFor(m => m.Login));
            
            #line default
            #line hidden
            
            #line 93 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for Login.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 95 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for Login.
            @__output.Write(this.Html.ValidationMessageFor(m => m.Login));
            
            #line default
            #line hidden
            
            #line 95 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the Login box.
            @__output.Write("</div>\n                <div>\n                    ");
            
            #line default
            #line hidden
            
            #line 97 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The placeholder text comes from the LoginPlaceholder resource. Unlike the Write
            // calls for headings, the helper HTML-encodes it as an attribute value.
            @__output.Write(this.Html.TextBoxFor(m => m.Login, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.LoginPlaceholder, id = "login-setting" }));
            
            #line default
            #line hidden
            
            #line 97 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the Login row and opens the Password row.
            @__output.Write("\n                </div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 101 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for Password.
            @__output.Write(this.Html.LabelFor(m => m.Password));
            
            #line default
            #line hidden
            
            #line 102 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for Password.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 104 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for Password.
            @__output.Write(this.Html.ValidationMessageFor(m => m.Password));
            
            #line default
            #line hidden
            
            #line 104 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the Password box.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 105 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The type entry in the anonymous attributes is kept over the helper's default text
            // type, so the box renders as a password input and typed characters are masked.
            @__output.Write(this.Html.TextBoxFor(m => m.Password, new { type = "password", id = "password-setting" }));
            
            #line default
            #line hidden
            
            #line 105 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the Password row and opens the sender row, which again follows
            // currentOnly4SMTP.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr data-bind=\"visible: currentOnly4SMTP\">\n            <th>");
            
            #line default
            #line hidden
            
            #line 109 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for SenderEmail.
            @__output.Write(this.Html.LabelFor(m => m.SenderEmail));
            
            #line default
            #line hidden
            
            #line 110 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for SenderEmail.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 112 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for SenderEmail.
            @__output.Write(this.Html.ValidationMessageFor(m => m.SenderEmail));
            
            #line default
            #line hidden
            
            #line 112 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the sender box.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 113 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The id here is send-email-setting, which is the exact selector the lock-down script
            // uses.
            @__output.Write(this.Html.TextBoxFor(m => m.SenderEmail, new { id = "send-email-setting" }));
            
            #line default
            #line hidden
            
            #line 113 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the sender row. The whitespace before the IsDefaultNode block is written in
            // every case.
            @__output.Write("</div>\n            </td>\n        </tr>\n        \n        ");
            
            #line default
            #line hidden
            
            #line 117 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Only the default node gets the ForAllNodes row. On any other node the checkbox is
            // never rendered, so the form posts no ForAllNodes value at all, not even its hidden
            // false companion.
            if (Model.IsDefaultNode)
            {
                
                #line default
                #line hidden
                
                #line 119 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // First markup inside the IsDefaultNode block. It opens the ForAllNodes row.
            @__output.Write("<tr>\n                <th>");
            
            #line default
            #line hidden
            
            #line 120 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for ForAllNodes.
            @__output.Write(this.Html.LabelFor(m => m.ForAllNodes));
            
            #line default
            #line hidden
            
            #line 121 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Checkbox cell and its validation wrapper.
            @__output.Write("</th>\n                <td class=\"checkbox\">\n                    <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 123 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for ForAllNodes.
            @__output.Write(this.Html.ValidationMessageFor(m => m.ForAllNodes));
            
            #line default
            #line hidden
            
            #line 123 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the ForAllNodes checkbox.
            @__output.Write("</div>\n                    <div>");
            
            #line default
            #line hidden
            
            #line 124 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The id for-all-nodes-setting is read by the default-node script near the end, which
            // ties the IsCurrent checkbox to this box's checked state.
            @__output.Write(this.Html.CheckBoxFor(m => m.ForAllNodes, new { id = "for-all-nodes-setting" }));
            
            #line default
            #line hidden
            
            #line 124 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Closes the ForAllNodes row. The brace after this ends the IsDefaultNode block.
            @__output.Write("</div>\n                </td>\n            </tr>\n        ");
            
            #line default
            #line hidden
            
            #line 127 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            }
            
            #line default
            #line hidden
            
            #line 127 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The IsCurrent row is rendered on every node, whatever the conditions above.
            @__output.Write("<tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 128 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for IsCurrent.
            @__output.Write(this.Html.LabelFor(m => m.IsCurrent));
            
            #line default
            #line hidden
            
            #line 129 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Checkbox cell and its validation wrapper.
            @__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 131 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for IsCurrent.
            @__output.Write(this.Html.ValidationMessageFor(m => m.IsCurrent));
            
            #line default
            #line hidden
            
            #line 131 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the IsCurrent checkbox.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 132 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The id is-current-setting is what disableisCurrentSettingElementIfNeeded toggles.
            // That function acts only on this element, so the hidden false input written alongside
            // it is not disabled.
            @__output.Write(this.Html.CheckBoxFor(m => m.IsCurrent, new { id = "is-current-setting" }));
            
            #line default
            #line hidden
            
            #line 132 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the IsCurrent row. The next row carries class last, closing off the first
            // table.
            @__output.Write("</div>\n            </td>\n        </tr>\n\n        <tr class=\"last\">\n            <th>");
            
            #line default
            #line hidden
            
            #line 136 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for DisableAutomaticSending.
            @__output.Write(this.Html.LabelFor(m => m.DisableAutomaticSending));
            
            #line default
            #line hidden
            
            #line 137 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Checkbox cell and its validation wrapper.
            @__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 139 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for DisableAutomaticSending.
            @__output.Write(this.Html.ValidationMessageFor(m => m.DisableAutomaticSending));
            
            #line default
            #line hidden
            
            #line 139 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the DisableAutomaticSending checkbox.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 140 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The id disable-automatic-sending has no -setting suffix, and the lock-down script
            // uses it exactly as written.
            @__output.Write(this.Html.CheckBoxFor(m => m.DisableAutomaticSending, new { id = "disable-automatic-sending" }));
            
            #line default
            #line hidden
            
            #line 140 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Closes the base-settings table and block, adds a line break and opens the second
            // heading.
            @__output.Write("</div>\n            </td>\n        </tr>\n    </table>\n</div>\n<br>\n<h1>");
            
            #line default
            #line hidden
            
            #line 145 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Heading text for the second section, written unencoded just like the first heading.
            @__output.Write(global::Calvanex.I18N.Calvanex.SmtpSettings.NotificationTextSettings);
            
            #line default
            #line hidden
            
            #line 146 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The second block carries class last. Its table holds only template text areas, and
            // its first row is marked first.
            @__output.Write("</h1>\n<div class=\"block last\">\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th>");
            
            #line default
            #line hidden
            
            #line 149 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for EmployeeNotificationSubject.
            @__output.Write(this.Html.LabelFor(m => m.EmployeeNotificationSubject));
            
            #line default
            #line hidden
            
            #line 150 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the employee subject.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 152 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for EmployeeNotificationSubject.
            @__output.Write(this.Html.ValidationMessageFor(m => m.EmployeeNotificationSubject));
            
            #line default
            #line hidden
            
            #line 152 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the employee subject text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 153 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // TextAreaFor renders the current value as the element's content. While the area is
            // empty, the placeholder shows the resource default text. The id is one the lock-down
            // script disables.
            @__output.Write(this.Html.TextAreaFor(m => m.EmployeeNotificationSubject, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.EmployeeNotificationSubjectDefault, id = "employee-notification-subject-default-setting" }));
            
            #line default
            #line hidden
            
            #line 153 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the employee subject row and opens the supervisor subject row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 157 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for SupervisorNotificationSubject.
            @__output.Write(this.Html.LabelFor(m => m.SupervisorNotificationSubject));
            
            #line default
            #line hidden
            
            #line 158 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the supervisor subject.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 160 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for SupervisorNotificationSubject.
            @__output.Write(this.Html.ValidationMessageFor(m => m.SupervisorNotificationSubject));
            
            #line default
            #line hidden
            
            #line 160 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the supervisor subject text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 161 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Supervisor subject text area, with its placeholder from the matching resource
            // default.
            @__output.Write(this.Html.TextAreaFor(m => m.SupervisorNotificationSubject, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.SupervisorNotificationSubjectDefault, id = "supervisor-notification-subject-default-setting" }));
            
            #line default
            #line hidden
            
            #line 161 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the supervisor subject row and opens the study-flow employee subject row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 165 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for StudyFlowEmployeeNotificationSubject.
            @__output.Write(this.Html.LabelFor(m => m.StudyFlowEmployeeNotificationSubject));
            
            #line default
            #line hidden
            
            #line 166 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the study-flow employee subject.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 168 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for StudyFlowEmployeeNotificationSubject.
            @__output.Write(this.Html.ValidationMessageFor(m => m.StudyFlowEmployeeNotificationSubject));
            
            #line default
            #line hidden
            
            #line 168 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the study-flow employee subject text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 169 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Study-flow employee subject text area, with its placeholder from the matching
            // resource default.
            @__output.Write(this.Html.TextAreaFor(m => m.StudyFlowEmployeeNotificationSubject, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.StudyFlowEmployeeNotificationSubjectDefault, id = "study-flow-employee-notification-subject-default-setting" }));
            
            #line default
            #line hidden
            
            #line 169 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the study-flow employee row and opens the study-flow supervisor row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 173 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for StudyFlowSupervisorNotificationSubject.
            @__output.Write(this.Html.LabelFor(m => m.StudyFlowSupervisorNotificationSubject));
            
            #line default
            #line hidden
            
            #line 174 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the study-flow supervisor subject.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 176 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for StudyFlowSupervisorNotificationSubject.
            @__output.Write(this.Html.ValidationMessageFor(m => m.StudyFlowSupervisorNotificationSubject));
            
            #line default
            #line hidden
            
            #line 176 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the study-flow supervisor subject text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 177 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Study-flow supervisor subject text area, with its placeholder from the matching
            // resource default.
            @__output.Write(this.Html.TextAreaFor(m => m.StudyFlowSupervisorNotificationSubject, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.StudyFlowSupervisorNotificationSubjectDefault, id = "study-flow-supervisor-notification-subject-default-setting" }));
            
            #line default
            #line hidden
            
            #line 177 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the study-flow supervisor row and opens the employee salutation row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 181 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for EmployeeEmailNotificationSalutation.
            @__output.Write(this.Html.LabelFor(m => m.EmployeeEmailNotificationSalutation));
            
            #line default
            #line hidden
            
            #line 182 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the employee salutation.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 184 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for EmployeeEmailNotificationSalutation.
            @__output.Write(this.Html.ValidationMessageFor(m => m.EmployeeEmailNotificationSalutation));
            
            #line default
            #line hidden
            
            #line 184 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the employee salutation text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 185 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Unlike its siblings, this id has no -default part. The lock-down script uses
            // employee-email-notification-salutation-setting exactly as written here.
            @__output.Write(this.Html.TextAreaFor(m => m.EmployeeEmailNotificationSalutation, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.EmployeeEmailNotificationSalutationDefault, id = "employee-email-notification-salutation-setting" }));
            
            #line default
            #line hidden
            
            #line 185 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the employee salutation row and opens the pass-profile-exam row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 189 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for EmployeeEmailNotificationPassProfileExam.
            @__output.Write(this.Html.LabelFor(m => m.EmployeeEmailNotificationPassProfileExam));
            
            #line default
            #line hidden
            
            #line 190 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the pass-profile-exam text.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 192 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for EmployeeEmailNotificationPassProfileExam.
            @__output.Write(this.Html.ValidationMessageFor(m => m.EmployeeEmailNotificationPassProfileExam));
            
            #line default
            #line hidden
            
            #line 192 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the pass-profile-exam text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 193 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Pass-profile-exam text area, with its placeholder from the matching resource
            // default.
            @__output.Write(this.Html.TextAreaFor(m => m.EmployeeEmailNotificationPassProfileExam, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.EmployeeEmailNotificationPassProfileExamDefault, id = "employee-email-notification-pass-profile-exam-default-setting" }));
            
            #line default
            #line hidden
            
            #line 193 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the pass-profile-exam row and opens the exams-list row.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            
            #line default
            #line hidden
            
            #line 197 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for EmployeeEmailNotificationExamsList.
            @__output.Write(this.Html.LabelFor(m => m.EmployeeEmailNotificationExamsList));
            
            #line default
            #line hidden
            
            #line 198 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the exams-list text.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 200 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for EmployeeEmailNotificationExamsList.
            @__output.Write(this.Html.ValidationMessageFor(m => m.EmployeeEmailNotificationExamsList));
            
            #line default
            #line hidden
            
            #line 200 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the exams-list text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 201 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Exams-list text area, with its placeholder from the matching resource default.
            @__output.Write(this.Html.TextAreaFor(m => m.EmployeeEmailNotificationExamsList, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.EmployeeEmailNotificationExamsListDefault, id = "employee-email-notification-exams-list-default-setting" }));
            
            #line default
            #line hidden
            
            #line 201 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Ends the exams-list row. The supervisors salutation row that follows is marked last.
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            
            #line default
            #line hidden
            
            #line 205 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Label for SupervisorsEmailNotificationSalutation.
            @__output.Write(this.Html.LabelFor(m => m.SupervisorsEmailNotificationSalutation));
            
            #line default
            #line hidden
            
            #line 206 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Validation wrapper for the supervisors salutation.
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            
            #line default
            #line hidden
            
            #line 208 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Shows any ModelState error for SupervisorsEmailNotificationSalutation.
            @__output.Write(this.Html.ValidationMessageFor(m => m.SupervisorsEmailNotificationSalutation));
            
            #line default
            #line hidden
            
            #line 208 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the div for the supervisors salutation text area.
            @__output.Write("</div>\n                <div>");
            
            #line default
            #line hidden
            
            #line 209 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Supervisors salutation text area, with its placeholder from the matching resource
            // default.
            @__output.Write(this.Html.TextAreaFor(m => m.SupervisorsEmailNotificationSalutation, new { placeholder = global::Calvanex.I18N.Calvanex.SmtpSettings.SupervisorsEmailNotificationSalutationDefault, id = "supervisors-email-notification-salutation-default-setting" }));
            
            #line default
            #line hidden
            
            #line 209 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Closes the second table and opens the submit button. The script later fetches this
            // button by the id email-submit-button and passes it to both multiple() calls.
            @__output.Write("</div>\n            </td>\n        </tr>\n    </table>\n</div>\n\n<button class=\"calvanex-button\" id=\"email-submit-button\" type=\"submit\">");
            
            #line default
            #line hidden
            
            #line 214 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The button caption comes from the shared PlatformShared.Save resource and is written
            // unencoded.
            @__output.Write(global::Calvanex.I18N.PlatformShared.Save);
            
            #line default
            #line hidden
            
            #line 215 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Opens the script. It defines disableisCurrentSettingElementIfNeeded as a global
            // function, which disables and checks IsCurrent when passed true and only re-enables
            // it when passed false. The ready handler applies olimpbutton() to every button
            // element in the document, not only this form's, and combobox() to both selects. It
            // then sets up the paired multiple() fields. The handler is left open on purpose: the
            // C# blocks below splice more statements into it, and the final Write closes it.
            @__output.Write("</button>\n\n<script type=\"text/javascript\">\n    function disableisCurrentSettingElementIfNeeded(isForAllNodesSettingElementChecked) {\n        var isCurrentSettingElement = $(\'#is-current-setting\');\n\n        if (isForAllNodesSettingElementChecked) {\n            isCurrentSettingElement.attr(\'disabled\', true).prop(\'checked\', true);\n        } else {\n            isCurrentSettingElement.attr(\'disabled\', false);\n        }\n    }\n\n    $(function () {\n        $(\"button\").olimpbutton();\n        $(\".notify-option-combobox\").combobox();\n        var submit = $(\"#email-submit-button\")[0];\n        $(\"#base-upcoming\").multiple({\n            submitButton: submit,\n\t\t\tadditionalMultiplyControl: \'#base-early-access-upcoming\',\n            validation: {\n                minRangeNumber: 0\n            }\n        });\n\n        $(\"#base-early-access-upcoming\").multiple({\n            submitButton: submit,\n\t\t\tadditionalMultiplyControl: \'#base-upcoming\',\n            canRemoveAll: true\n        });\n\n        ");
            
            #line default
            #line hidden
            
            #line 245 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // The && short-circuits, so the cast to the SmtpSettings entity is evaluated only on
            // non-default nodes. IsDefaultNode false with ForAllNodes true writes the lock-down
            // script. A default node never does. A non-default node with ForAllNodes false gets
            // neither script block.
            if (!Model.IsDefaultNode && ((global::Calvanex.Domain.Catalogue.Entities.SmtpSettings)Model).ForAllNodes)
            {
                
                #line default
                #line hidden
                
                #line 247 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Disables every form field by id. Browsers leave disabled controls out of a form
            // post. When CanChangeTransport was false, #transport-type-setting matches nothing,
            // and jQuery treats that empty selection as a no-op. The upcoming-button part runs
            // after the multiple() calls in the same handler, so it sees the page as those calls
            // leave it: pointer-events none blocks clicks, inputs are disabled and links are
            // hidden.
            @__output.Write("\n        $(\'#server-name-setting\').attr(\'disabled\', true);\n        $(\'#transport-type-setting\').attr(\'disabled\', true);\n        $(\'#server-port-setting\').attr(\'disabled\', true);\n        $(\'#use-ssl-setting\').attr(\'disabled\', true);\n        $(\'#notify-option-setting\').attr(\'disabled\', true);\n        $(\'#include-login-and-password-into-notifications-setting\').attr(\'disabled\', true);\n        $(\'#base-upcoming\').attr(\'disabled\', true);\n        $(\'#base-early-access-upcoming\').attr(\'disabled\', true);\n        $(\'#overdue-setting\').attr(\'disabled\', true);\n        $(\'#login-setting\').attr(\'disabled\', true);\n        $(\'#password-setting\').attr(\'disabled\', true);\n        $(\'#send-email-setting\').attr(\'disabled\', true);\n        $(\'#for-all-nodes-setting\').attr(\'disabled\', true);\n        $(\'#is-current-setting\').attr(\'disabled\', true);\n        $(\'#employee-notification-subject-default-setting\').attr(\'disabled\', true);\n        $(\'#supervisor-notification-subject-default-setting\').attr(\'disabled\', true);\n        $(\'#study-flow-employee-notification-subject-default-setting\').attr(\'disabled\', true);\n        $(\'#study-flow-supervisor-notification-subject-default-setting\').attr(\'disabled\', true);\n        $(\'#employee-email-notification-salutation-setting\').attr(\'disabled\', true);\n        $(\'#employee-email-notification-pass-profile-exam-default-setting\').attr(\'disabled\', true);\n        $(\'#employee-email-notification-exams-list-default-setting\').attr(\'disabled\', true);\n        $(\'#supervisors-email-notification-salutation-default-setting\').attr(\'disabled\', true);\n        $(\'#current-smtp-settings\').attr(\'disabled\', true);\n        $(\'#disable-automatic-sending\').attr(\'disabled\', true);\n\n        var notificationUpcomingButton = $(\'.notification-upcoming-btn\');\n        notificationUpcomingButton.css(\'pointer-events\', \'none\'); //disable button\n        notificationUpcomingButton.addClass(\'ui-olimpbutton-disabled ui-state-disabled\');\n        var notificationUpcomingButtonParentContainer = notificationUpcomingButton.parent();\n        notificationUpcomingButtonParentContainer.find(\'input\').each(function () { $(this).attr(\'disabled\', \'disabled\'); });\n        notificationUpcomingButtonParentContainer.find(\'a\').each(function () { $(this).css(\'display\', \'none\'); });\n        ");
            
            #line default
            #line hidden
            
            #line 271 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            }
            
            #line default
            #line hidden
            
            #line 271 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // This condition and the previous one cannot both hold, because the previous one
            // requires !IsDefaultNode. At most one of the two script blocks is written.
            if (Model.IsDefaultNode)
            {
                
                #line default
                #line hidden
                
                #line 273 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Syncs IsCurrent once on load, then again on every click. A click handler on a
            // checkbox sees the state after the toggle. Example: the page loads with ForAllNodes
            // checked, so IsCurrent is disabled and checked. The user unchecks ForAllNodes, so
            // IsCurrent is enabled but stays checked until changed.
            @__output.Write("\n        var forAllNodesSettingElement = $(\'#for-all-nodes-setting\');\n\n        disableisCurrentSettingElementIfNeeded(forAllNodesSettingElement.is(\':checked\'));\n\n        forAllNodesSettingElement.click(function (e) {\n            disableisCurrentSettingElementIfNeeded(forAllNodesSettingElement.is(\':checked\'));\n        });\n        ");
            
            #line default
            #line hidden
            
            #line 279 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            }
            
            #line default
            #line hidden
            
            #line 279 "..\..\Views\SmtpSettings\SmtpSettingsForm.ascx"
            // Closes the ready handler and the script. This Write must stay last so that the
            // statements spliced in above stay inside the handler.
            @__output.Write("\n\n    });\n</script>");
            
            #line default
            #line hidden
            
        }
        
        /// <summary>
        /// Registers __RenderTree through SetRenderMethodDelegate. When the control renders,
        /// ASP.NET calls that method with the output writer instead of rendering a child-control
        /// collection; no child controls are added here.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.ServerManagement.Views.SmtpSettings.SmtpSettingsFormUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Runs base.FrameworkInitialize first, then hands over the string resource pointer, and
        /// only then wires the render delegate. That way the render path is in place before the
        /// framework renders the control.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Passes the shared static __stringResource with 0 as the maximum resource offset.
            base.SetStringResourcePointer(global::Calvanex.ServerManagement.Views.SmtpSettings.SmtpSettingsFormUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
