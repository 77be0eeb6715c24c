/*
 * Renders the dialog form for editing an auth scheme from an AuthSchemeViewModel, and posts it to
 * the Save action of the AuthScheme controller. The form has a hidden Id and then one table row
 * per field: provider, name, server, port, SSL flag, base DN, login and password. Each row has a
 * label, a validation message and an input whose data-bind attribute ties it to
 * currentEditFormAuthScheme() on the client. The constructor sets the markup path.
 * FrameworkInitialize then registers __RenderTree as the render delegate, and __RenderTree later
 * writes the whole form and a password-encrypting script to the output writer. The three static
 * fields are shared by every instance of the control.
 */
#pragma warning disable 1591

namespace Calvanex.ServerManagement.Views.AuthScheme
{
    #line 1 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System;
    
    #line default
    #line hidden
    
    #line 2 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 3 "../../Views/AuthScheme/EditAuthScheme.ascx"
    
    #line default
    #line hidden
    
    #line 4 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Linq.Expressions;
    
    #line default
    #line hidden
    
    #line 5 "../../Views/AuthScheme/EditAuthScheme.ascx"
    
    #line default
    #line hidden
    
    #line 6 "../../Views/AuthScheme/EditAuthScheme.ascx"
    
    #line default
    #line hidden
    
    #line 7 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Web;
    
    #line default
    #line hidden
    
    #line 8 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    #line 9 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Routing;
    
    #line 10 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Web.Security;
    
    #line default
    #line hidden
    
    #line 13 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Web.UI;
    
    #line default
    #line hidden
    using System.Web.UI.WebControls;
    
    #line 16 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using System.Web.UI.WebControls.WebParts;
    
    #line default
    #line hidden
    
    #line 11 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using Calvanex.Domain.Catalogue.Entities;
    
    #line default
    #line hidden
    
    #line 12 "../../Views/AuthScheme/EditAuthScheme.ascx"
    using Calvanex.Core.Mvc;

    #line default
    #line hidden

    using System.Web.UI;

    /// <summary>
    /// EditAuthSchemeUserControl 的类
    /// </summary>
    public class EditAuthSchemeUserControl : CalvanexViewUserControl<Calvanex.ServerManagement.ViewModels.AuthSchemeViewModel>
    {
        /// <summary>
        /// Static flag that the first construction sets to true. Being static, it is shared by
        /// every instance, so later constructions find it already set.
        /// </summary>
        private static bool @__initialized;
        
        #line hidden
        /// <summary>
        /// Static object shared by all instances. FrameworkInitialize passes it to
        /// SetStringResourcePointer with offset 0.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is what every
        /// other instance reads back.
        /// </summary>
        private static int @__autoHandlers;

        /// <summary>
        /// EditAuthSchemeUserControl 的构造函数
        /// </summary>
        public EditAuthSchemeUserControl()
        {
            // Runs on every construction, before any rendering. It records the app-relative path
            // of the .ascx markup this control represents.
            this.AppRelativeVirtualPath = "~/Views/AuthScheme/EditAuthScheme.ascx";
            // The block only flips the flag, so the first construction does no extra work beyond
            // what later ones do.
            if ((EditAuthSchemeUserControl.@__initialized == false))
            {
                EditAuthSchemeUserControl.@__initialized = true;
            }

        }

        /// <summary>
        /// Marked obsolete, and overrides the base property so that reads and writes go to the
        /// static __autoHandlers rather than to per-instance state.
        /// </summary>
        [global::System.ObsoleteAttribute()]
        protected override int @AutoHandlers
        {
            get
            {
                return EditAuthSchemeUserControl.@__autoHandlers;
            }
            set
            {
                EditAuthSchemeUserControl.@__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Casts the current request's Context.ApplicationInstance to HttpApplication. It is
        /// re-read on each access, not cached.
        /// </summary>
        protected global::System.Web.HttpApplication @ApplicationInstance
        {
            get
            {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Explicit cast of Context.Profile to DefaultProfile. By C# cast rules it throws
        /// InvalidCastException if the configured profile is of another, unrelated type.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile @Profile
        {
            get
            {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the full markup in source order. It opens the form, writes the hidden Id, writes
        /// the eight field rows inside a table, closes the form when the using block ends, and
        /// finally writes the script. Literal HTML and helper output alternate, so moving a Write
        /// call changes where that fragment lands in the page.
        /// </summary>
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer)
        {
            #line 1 "../../Views/AuthScheme/EditAuthScheme.ascx"
            // Disposing the form object at the end of the using block writes the closing form tag,
            // so every field written inside lies within the form. The onsubmit handler calls
            // encryptPassword before the browser posts, and autocomplete is turned off for all
            // inputs. The @class member supplies the class attribute, because class is a C#
            // keyword.
            using (Html.BeginForm("Save", "AuthScheme", FormMethod.Post, new { @class = "auth-scheme-dialog-form", onsubmit = "encryptPassword()", autocomplete = "off" })) {
                
            #line default
            #line hidden
                #line 5 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // MVC turns the underscore in data_bind into a hyphen, giving a data-bind
                // attribute. The Id travels back with the post even though the user never sees it.
                __output.Write((Html.HiddenFor(m => m.Id, new { data_bind = "value: currentEditFormAuthScheme().Id" })));

            #line default
            #line hidden
                #line 6 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // Opens the table. The first row carries class "first" and the last row, Password,
                // carries class "last".
                __output.Write("\n\n    <table class=\"form-table\">\n        <tr class=\"first\">\n            <th>                \n                ");
                #line 9 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.AuthProvider)));

                #line default
                #line hidden

                #line 10 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n            </th>\n            <td>\n                <div class=\"calvanex-validation-error\">");

                #line default
                #line hidden
                #line 12 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // Writes the ModelState error for AuthProvider, if there is one, inside the
                // calvanex-validation-error div. If there is no error, the div is left empty.
                __output.Write((Html.ValidationMessageFor(m => m.AuthProvider)));

                #line default
                #line hidden
                #line 12 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                <div>\n                    ");
                #line 13 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // The attributes are given as a dictionary, so the keys "class" and "data-bind"
                // are written literally, hyphen included, with no underscore conversion.
                __output.Write((Html.DropDownListFor(m => m.AuthProvider, new Dictionary<string, object> { { "class", "auth-provider-option-combobox" }, { "data-bind", "value: currentEditFormAuthScheme().AuthProvider" } })));


                #line default
                #line hidden
                #line 14 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n                </div>\n            </td>\n        </tr>\n\n        <tr>\n            <th>");
                #line 18 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.Name)));

                #line default
                #line hidden
                #line 18 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                #line 19 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.ValidationMessageFor(m => m.Name)));

                #line default
                #line hidden
                #line 19 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                ");
                #line 20 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // Name textbox. Its id and name both come from the property name, so the value
                // posts back under Name.
                __output.Write((Html.TextBoxFor(m => m.Name, new { data_bind = "value: currentEditFormAuthScheme().Name" })));

                #line default
                #line hidden
                #line 20 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                #line 23 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.ServerName)));

                #line default
                #line hidden
                #line 23 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                #line 24 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.ValidationMessageFor(m => m.ServerName)));

                #line default
                #line hidden
                #line 24 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                ");
                #line 25 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.TextBoxFor(m => m.ServerName, new { data_bind = "value: currentEditFormAuthScheme().ServerName" })));

                #line default
                #line hidden
                #line 25 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                #line 28 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.ServerPort)));

                #line default
                #line hidden
                #line 28 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                #line 29 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.ValidationMessageFor(m => m.ServerPort)));

                #line default
                #line hidden
                #line 29 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                ");
                #line 30 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // ServerPort is entered as free text. The validation message above this input is
                // where a bad value is reported.
                __output.Write((Html.TextBoxFor(m => m.ServerPort, new { data_bind = "value: currentEditFormAuthScheme().ServerPort" })));

                #line default
                #line hidden
                #line 30 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                #line 33 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.UseSsl)));

                #line default
                #line hidden
                #line 33 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</th>\n            <td class=\"checkbox\">\n                <div class=\"calvanex-validation-error\">");
                #line 34 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // The cell has class "checkbox", unlike the other rows, so the SSL input can be
                // styled apart from the text inputs.
                __output.Write((Html.ValidationMessageFor(m => m.UseSsl)));

                #line default
                #line hidden
                #line 34 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                ");
                #line 35 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // CheckBoxFor also writes a hidden input with the same name and the value false.
                // An unchecked box therefore still posts false. The client binds through
                // "checked:" rather than "value:".
                __output.Write((Html.CheckBoxFor(m => m.UseSsl, new { data_bind = "checked: currentEditFormAuthScheme().UseSsl" })));

                #line default
                #line hidden
                #line 35 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                #line 38 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.BaseDN)));

                #line default
                #line hidden
                #line 38 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                #line 39 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.ValidationMessageFor(m => m.BaseDN)));

                #line default
                #line hidden
                #line 39 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                ");
                #line 40 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // The placeholder text comes from the LdapAuthSchemes localized resources. Only
                // BaseDN and Login show a placeholder.
                __output.Write((Html.TextBoxFor(m => m.BaseDN, new { data_bind = "value: currentEditFormAuthScheme().BaseDN", placeholder = Calvanex.I18N.Calvanex.LdapAuthSchemes.BaseDNPlaceholder })));

                #line default
                #line hidden
                #line 40 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n            </td>\n        </tr>\n        <tr>\n            <th>");
                #line 43 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.Login)));

                #line default
                #line hidden
                #line 43 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                #line 44 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.ValidationMessageFor(m => m.Login)));

                #line default
                #line hidden
                #line 44 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                ");
                #line 45 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // Login textbox with a localized placeholder. Otherwise it follows the same label,
                // message and input pattern as the other rows.
                __output.Write((Html.TextBoxFor(m => m.Login, new { data_bind = "value: currentEditFormAuthScheme().Login", placeholder = Calvanex.I18N.Calvanex.LdapAuthSchemes.LoginPlaceholder })));

                #line default
                #line hidden
                #line 45 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("\n            </td>\n        </tr>\n        <tr class=\"last\">\n            <th>");
                #line 48 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.LabelFor(m => m.Password)));

                #line default
                #line hidden
                #line 48 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</th>\n            <td>\n                <div class=\"calvanex-validation-error\">");
                #line 49 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write((Html.ValidationMessageFor(m => m.Password)));

                #line default
                #line hidden
                #line 49 "../../Views/AuthScheme/EditAuthScheme.ascx"
                __output.Write("</div>\n                ");
                #line 50 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // The anonymous type="password" replaces the text type, which masks the typed
                // characters. Because this is TextBoxFor and not PasswordFor, the current model
                // value is still written into the value attribute. The generated id is "Password",
                // which is the id encryptPassword looks up.
                __output.Write((Html.TextBoxFor(m => m.Password, new { data_bind = "value: currentEditFormAuthScheme().Password", type = "password" })));

                #line default
                #line hidden
                #line 50 "../../Views/AuthScheme/EditAuthScheme.ascx"
                // Closes the table. The closing form tag follows when the using block ends.
                __output.Write("\n            </td>\n        </tr>\n    </table>\n");
                #line 53 "../../Views/AuthScheme/EditAuthScheme.ascx"
            }

            #line default
            #line hidden
            #line 53 "../../Views/AuthScheme/EditAuthScheme.ascx"
            // Written after the form. On submit, encryptPassword acts only if the Password field
            // is non-empty. It parses the key and IV from the UTF-8 literals, encrypts with
            // CryptoJS AES, and replaces the field value with the string form of the ciphertext.
            // The server therefore receives ciphertext under Password, not the typed text. An
            // empty field posts unchanged. The handler returns nothing, so the submit goes ahead.
            __output.Write("<script type=\"text/javascript\">\n    \n    function encryptPassword() {\n        if ($(\'#Password\').val()) {\n            var key = CryptoJS.enc.Utf8.parse(\'AES_KEY_PLACEHOLDER\');\n            var iv = CryptoJS.enc.Utf8.parse(\'AES_IV_PLACEHOLDER\');\n            var pass = $(\'#Password\').val();\n            var encryptPass = CryptoJS.AES.encrypt(pass, key, { iv: iv }).toString();\n            $(\'#Password\').val(encryptPass);\n        }\n    }\n</script>");

        }
        /// <summary>
        /// Registers __RenderTree as the render delegate. When the control renders, that method
        /// writes the output.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.ServerManagement.Views.AuthScheme.EditAuthSchemeUserControl @__ctrl)
        {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        /// <summary>
        /// The order matters: base initialization runs first, then the string resource pointer is
        /// set, and last the render delegate is registered. Registration must happen before any
        /// render call.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Passes the shared static resource object with offset 0.
            base.SetStringResourcePointer(EditAuthSchemeUserControl.@__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
