/*
 * Renders the edit form for a directory-server authentication scheme. The form covers the server
 * connection, a mapping of user fields to directory attributes with per-field sync opt-outs, group
 * filters, and service flags, all bound to AuthSchemeViewModel. FrameworkInitialize registers
 * __RenderTree as the render delegate, so on render the whole form is written straight to the
 * output writer in one top-to-bottom pass. Inputs, labels and validation messages come from
 * this.Html, so posted values and ModelState errors from a rejected submit reappear in place. The
 * markup carries Knockout data-bind attributes that expect a client-side view model to drive the
 * collapsible sections and the filter list.
 */
namespace Calvanex.ServerManagement.Views.AuthScheme {
    using System;
    using System.Linq.Expressions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    
    
    /// <summary>
    /// User control typed to AuthSchemeViewModel, so every this.Html helper below resolves its
    /// lambda against that model and takes the model's current values, or the ModelState values
    /// after a failed post. Nothing is built from child controls; the output is only what
    /// __RenderTree writes.
    /// </summary>
    public class AuthSchemeFormUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel> {
        
        /// <summary>
        /// Static, so it is shared by every instance in the app domain; the constructor flips it
        /// from false to true on first construction and never resets it.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Static handle passed to SetStringResourcePointer in FrameworkInitialize; within the
        /// shown code it is only read.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Backing store for the AutoHandlers override; being static, a value set through any
        /// instance is seen by all instances.
        /// </summary>
        private static int @__autoHandlers;
        
        /// <summary>
        /// Sets the virtual path before any framework initialization, so path-relative work done
        /// later by the base class resolves against the form's .ascx location.
        /// </summary>
        public AuthSchemeFormUserControl() {
            this.AppRelativeVirtualPath = "~/Views/AuthScheme/AuthSchemeForm.ascx";
            // The check runs on every construction, but only the first instance finds the flag
            // false; the block holds no other work.
            if ((AuthSchemeFormUserControl.@__initialized == false)) {
                AuthSchemeFormUserControl.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Marked obsolete, so callers get a compiler warning; reads and writes go to the shared
        /// static field rather than to per-instance state.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                // Returns whatever was last stored by any instance, or 0 if nothing has been
                // stored yet, the default for a static int.
                return AuthSchemeFormUserControl.@__autoHandlers;
            }
            set {
                // Overwrites the value for all instances at once, not only this one.
                AuthSchemeFormUserControl.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Typed shortcut to the HttpApplication serving the current request; it reads Context on
        /// every access, so it is only meaningful while a request is in progress.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Exposes the request's profile as DefaultProfile. The explicit cast throws
        /// InvalidCastException if Context.Profile holds an unrelated profile type, and yields null
        /// if the profile is null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the entire form markup in document order: hidden identity fields, base settings,
        /// field mapping, filter settings, service settings, then an inline script. Most editable
        /// rows repeat the same pattern: a LabelFor in the th, a ValidationMessageFor inside
        /// div.calvanex-validation-error, then the input. Renaming a model property therefore means
        /// changing all three lambdas in that row. The parameterContainer argument is not read.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            // Id and Name are carried as hidden inputs because the form does not let the user edit
            // them, yet model binding on post still needs them to identify the scheme being saved.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, int>(this.Html, m => m.Id));
            @__output.Write("\n");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.Name));
            @__output.Write("\n");
            // Two newlines reach the output in a row: the one just written and the one that starts
            // this literal.
            @__output.Write("\n<h1>");
            // Section titles are localized strings from the LdapAuthSchemes resource class and are
            // written as-is into the h1.
            @__output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.BaseSettings);
            @__output.Write("</h1>\n<div class=\"block\">\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th>                \n                ");
            // The label text comes from the model's metadata for AuthProvider, typically a
            // display-name attribute or else the property name.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, Calvanex.Domain.Catalogue.Entities.AuthProvider>(this.Html, m => m.AuthProvider));
            @__output.Write("\n            </th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, Calvanex.Domain.Catalogue.Entities.AuthProvider>(this.Html, m => m.AuthProvider));
            @__output.Write("</div>\n                <div>\n                    ");
            // Uses the project's own DropDownListFor overload from Calvanex.Core.Mvc rather than
            // the MVC one, passing html attributes as a dictionary. The class
            // auth-provider-option-combobox lets client code find the provider selector.
            @__output.Write(Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, Calvanex.Domain.Catalogue.Entities.AuthProvider>(this.Html, m => m.AuthProvider, new System.Collections.Generic.Dictionary<string, object>() {
                                {
                                    "class",
                                    "auth-provider-option-combobox"}}));
            @__output.Write("\n                </div>\n            </td>\n        </tr>\n        \n\n        <tr>\n            <th>");
            // The connection rows for ServerName, ServerPort, UseSsl, BaseDN, Login and Password
            // follow the label, validation, input pattern.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.ServerName));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.ServerName));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.ServerName));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, int>(this.Html, m => m.ServerPort));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, int>(this.Html, m => m.ServerPort));
            @__output.Write("</div>\n                <div>");
            // ServerPort is an int rendered as a plain text box. A non-numeric post such as "abc"
            // fails model binding, and the resulting ModelState error is then shown by the
            // ValidationMessageFor just above on re-render.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, int>(this.Html, m => m.ServerPort));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, bool>(this.Html, m => m.UseSsl));
            @__output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, bool>(this.Html, m => m.UseSsl));
            @__output.Write("</div>\n                <div>");
            // CheckBoxFor writes the checkbox plus a hidden input of the same name with value
            // false. An unchecked box therefore still posts false, and a checked one posts
            // "true,false", which binds to true.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.UseSsl));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.BaseDN));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.BaseDN));
            @__output.Write("</div>\n                <div>\n                    ");
            // The anonymous object adds a placeholder attribute whose text is the localized
            // BaseDNPlaceholder resource, shown only while the box is empty.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.BaseDN, ((object)(new {
                        placeholder = Calvanex.I18N.Calvanex.LdapAuthSchemes.BaseDNPlaceholder}))));
            @__output.Write("\n                </div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.Login));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.Login));
            @__output.Write("</div>\n                <div>\n                    ");
            // Same placeholder technique as BaseDN, using the LoginPlaceholder resource.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.Login, ((object)(new {
                        placeholder = Calvanex.I18N.Calvanex.LdapAuthSchemes.LoginPlaceholder}))));
            @__output.Write("\n                </div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.Password));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.Password));
            @__output.Write("</div>\n                <div>");
            // The @class member is needed because class is a C# keyword; it yields
            // class="encryptPass" on the rendered input, a hook for client script to find the
            // password box.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.Password, ((object)(new {
                        name = "password",
                        @class = "encryptPass"}))));
            // Closes the connection table and opens the mapping section, whose visibility is
            // controlled client-side rather than on the server.
            @__output.Write("</div>\n            </td>\n        </tr>\n    </table>\n</div>\n\n<h1>");
            @__output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.FieldsCorrespondence);
            // The link text and click handler, and the wrapper div's class, are bound by name to
            // Knockout members toggleLdapMappingText, toggleLdapMappingCollapse and
            // toggleLdapMappingClass. The table shows only while showLdapMappingSettings is
            // truthy, and the hide-elements class applies before Knockout binds.
            @__output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLdapMappingText, click: toggleLdapMappingCollapse\"></a>)</h1>\n<div data-bind=\"attr: { 'class': toggleLdapMappingClass }\">\n    <table class=\"form-table hide-elements\" data-bind=\"visible: showLdapMappingSettings\">\n        <tr class=\"first\">\n            <th colspan=\"2\" style=\"font-weight: bold;\">");
            // Header row for the three-column mapping table: the first header spans the label and
            // input columns, and the third heads the per-field sync opt-out checkboxes.
            @__output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.SchemaField);
            @__output.Write("</th>\n            <th style=\"font-weight: bold;\">");
            @__output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.DoNotSyncWithLDAP);
            @__output.Write("</th>\n        </tr>\n        <tr>\n            <th>");
            // Each mapping row pairs a directory attribute name text box with an optional checkbox
            // bound to the matching <Field>SyncDisabled flag. Login, FullName, Number, Email,
            // Company, Placement, Profession, Locale, Snils and Birthday have one.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.LoginField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.LoginField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.LoginField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.LoginFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.FullNameField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.FullNameField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.FullNameField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.FullNameFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.SurnameField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.SurnameField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.SurnameField));
            // Surname, Name and GivenName rows render an empty checkbox cell, so those attributes
            // have no sync opt-out in this form and the column still lines up.
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\"></td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.NameField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.NameField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.NameField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\"></td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.GivenNameField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.GivenNameField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.GivenNameField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\"></td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.NumberField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.NumberField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.NumberField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.NumberFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.EmailField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.EmailField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.EmailField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.EmailFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.CompanyField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.CompanyField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.CompanyField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.CompanyFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.PlacementField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.PlacementField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.PlacementField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.PlacementFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.ProfessionField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.ProfessionField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.ProfessionField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.ProfessionFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            // The LocaleField row writes no ValidationMessageFor, so errors on that property are
            // not shown beside it.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.LocaleField));
            @__output.Write("</th>\n            <td>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.LocaleField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.LocaleFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr>\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.SnilsField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.SnilsField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.SnilsField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.SnilsFieldSyncDisabled));
            @__output.Write("</div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.BirthdayField));
            @__output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
            @__output.Write(System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.BirthdayField));
            @__output.Write("</div>\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.BirthdayField));
            @__output.Write("</div>\n            </td>\n            <td class=\"checkbox\">\n                <div>");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.BirthdayFieldSyncDisabled));
            // Closes the mapping section; the filter and service sections below use the same
            // Knockout collapse pattern with their own toggle members.
            @__output.Write("</div>\n            </td>\n        </tr>\n    </table>\n</div>\n\n<h1>");
            @__output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.FilterSettings);
            // Builds the filter section header and an inner table for the ImportOnlyActiveUsers
            // flag. The section toggles through toggleLdapFilterText, toggleLdapFilterCollapse,
            // toggleLdapFilterClass and showLdapFilterSettings.
            @__output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLdapFilterText, click: toggleLdapFilterCollapse\"></a>)</h1>\n<div data-bind=\"attr: { 'class': toggleLdapFilterClass }\">\n    <table class=\"form-table\" data-bind=\"visible: showLdapFilterSettings\">\n        <tr class=\"first\">\n            <td>\n                <div class=\"inplace-wrapper\">\n                    <table>\n                        <tr class=\"first last\">\n                            <th>");
            // This row uses its own nested table inside div.inplace-wrapper instead of a direct
            // form-table row.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, bool>(this.Html, m => m.ImportOnlyActiveUsers));
            @__output.Write("</th>\n                            <td class=\"checkbox\">");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.ImportOnlyActiveUsers));
            // The filter list is rendered client-side. Inside the currentEditFormAuthScheme
            // context, Knockout repeats the filter-setting-template once per item of that object's
            // GroupDN collection, so the server writes an empty tbody here.
            @__output.Write("</td>\n                        </tr>\n                    </table>\n                </div>\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <td>\n                <div class=\"inplace-wrapper ldap-filters-wrapper\">\n                    <table data-bind=\"with: currentEditFormAuthScheme\">\n                        <tbody data-bind=\"template: { name: 'filter-setting-template', foreach: GroupDN }\"></tbody>\n                    </table>\n                    ");
            // The server-side GroupDN string travels in this hidden input. Because id is given in
            // the html attributes, the element gets id ldap-filters instead of the default id
            // derived from the property name, so client script can look it up by that id.
            @__output.Write(System.Web.Mvc.Html.InputExtensions.HiddenFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, string>(this.Html, m => m.GroupDN, ((object)(new {
                        id = "ldap-filters"}))));
            // The add-new-filter element is a link with no href and no handler in this markup;
            // behaviour must be attached by script that selects it by id.
            @__output.Write("\n                    <a id=\"add-new-filter\">");
            @__output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.AddNewFilter);
            @__output.Write("</a>\n                </div>\n            </td>\n        </tr>\n    </table>\n</div>\n\n<h1>");
            @__output.Write(Calvanex.I18N.Calvanex.LdapAuthSchemes.ServiceSettings);
            // Service section holding the IsPublic and IsEnabled flags, collapsed and expanded
            // through the toggleLdapService members and showLdapServiceSettings.
            @__output.Write(" (<a href=\"#\" class=\"link-button\" data-bind=\"text: toggleLdapServiceText, click: toggleLdapServiceCollapse\"></a>)</h1>\n<div data-bind=\"attr: { 'class': toggleLdapServiceClass }\">\n    <table class=\"form-table\" data-bind=\"visible: showLdapServiceSettings\">\n        <tr class=\"first\">\n            <th>");
            // As with the other CheckBoxFor calls, the paired hidden false input lets an unchecked
            // IsPublic bind to false on post.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, bool>(this.Html, m => m.IsPublic));
            @__output.Write("</th>\n            <td class=\"checkbox\">");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.IsPublic));
            @__output.Write("</td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
            // IsEnabled is the last form field; its row carries the last class.
            @__output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel, bool>(this.Html, m => m.IsEnabled));
            @__output.Write("</th>\n            <td class=\"checkbox\">");
            @__output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>(this.Html, m => m.IsEnabled));
            // The inline script applies the olimpbutton jQuery plugin to every button on the page
            // once the DOM is ready, not only buttons inside this form. It also defines a global
            // encrypt(data) that runs CryptoJS AES with a key and IV taken as UTF-8 bytes of fixed
            // strings. For a string key, CryptoJS would instead derive the key from a passphrase,
            // and toString() returns the cipher text in CryptoJS's default Base64 form.
            @__output.Write("</td>\n        </tr>\n    </table>\n</div>\n\n<script type=\"text/javascript\">\n    $(function () {\n        $('button').olimpbutton();\n    });\n\n    function encrypt(data) {\n        var key = CryptoJS.enc.Utf8.parse('AES_KEY_PLACEHOLDER');\n        var iv = CryptoJS.enc.Utf8.parse('AES_IV_PLACEHOLDER');\n        return CryptoJS.AES.encrypt(data, key, { iv: iv }).toString();\n    }\n</script>");
        }
        
        /// <summary>
        /// The argument and this are the same object when called from FrameworkInitialize; the
        /// delegate is registered on __ctrl but always points at this instance's __RenderTree.
        /// </summary>
        private void __BuildControlTree(AuthSchemeFormUserControl __ctrl) {
            // Once a render delegate is set, the framework calls __RenderTree at render time and
            // passes it the output writer.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// The order is required. Base initialization runs first, then the string resource pointer
        /// is registered, and only then is the render delegate attached, so __RenderTree is in
        /// place before the control first renders.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Registers the shared static resource handle with offset 0 on the base class, which
            // uses it when writing string resources.
            base.SetStringResourcePointer(AuthSchemeFormUserControl.@__stringResource, 0);
            // Passes this as the target, so the render delegate is attached to the current
            // instance.
            this.__BuildControlTree(this);
        }
    }
}
