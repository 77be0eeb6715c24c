/*
 * Renders a login panel for IAuthViewModel: a back-to-main link, a left panel that script fills
 * in, and a right panel with a localized title, Login and Password fields (each with label, input
 * and validation message) and a submit button. An inline script follows. When an element with id
 * authEx or auth is submitted, it cancels the normal post. If both fields hold text, it sends
 * ReturnUrl plus AES-encrypted Login and Password by AJAX, then shows the returned error or
 * navigates to the returned URL. The enclosing page must supply the elements with those ids and
 * the ReturnUrl input.
 */
namespace Calvanex.Auth.Views.Private {
    using System;
    using System.Web;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.Security;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using Calvanex.I18N;
    using Calvanex.Auth.ViewModels;
    
    
    /// <summary>
    /// Derives from CalvanexViewUserControl over the IAuthViewModel interface. The helper lambdas
    /// are therefore typed on the interface, and the getters are looked up on it by reflection.
    /// </summary>
    public class AuthFormUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Auth.ViewModels.IAuthViewModel> {
        
        private static bool @__initialized;
        
        /// <summary>
        /// Passed with offset 0 to SetStringResourcePointer; this class never assigns it, so null
        /// is passed.
        /// </summary>
        private static object @__stringResource;

        /// <summary>
        /// Static backing field for AutoHandlers, shared by every instance.
        /// </summary>
        private static int @__autoHandlers;

        public AuthFormUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Private/AuthForm.ascx";
            if ((AuthFormUserControl.@__initialized == false)) {
                AuthFormUserControl.@__initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return AuthFormUserControl.@__autoHandlers;
            }
            set {
                AuthFormUserControl.@__autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return ((global::System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Casts the request's profile to DefaultProfile; any other profile type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {
            // Six parameters, one per helper call: three for Login (label, input, message) and
            // three for Password.
            System.Linq.Expressions.ParameterExpression p1 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.IAuthViewModel), "m");
            System.Linq.Expressions.ParameterExpression p2 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.IAuthViewModel), "m");
            System.Linq.Expressions.ParameterExpression p3 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.IAuthViewModel), "m");
            System.Linq.Expressions.ParameterExpression p4 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.IAuthViewModel), "m");
            System.Linq.Expressions.ParameterExpression p5 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.IAuthViewModel), "m");
            System.Linq.Expressions.ParameterExpression p6 = System.Linq.Expressions.Expression.Parameter(typeof(Calvanex.Auth.ViewModels.IAuthViewModel), "m");
            // The back link points at the site root, and its caption is the localized
            // ToModeSelection text.
            @__output.Write("<div class=\"container h-100\">\r\n    <div class=\"row align-items-center h-100\">\r\n        <div class=\"container calvanex-auth-users-container\">\r\n            <div class=\"row\">\r\n                <a href=\"/\" class=\"calvanex-blue-back-to-main-button\">\r\n                    <span>");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.ToModeSelection);
            // The learning-icon div and learning-title span are left empty here. After page load
            // the script gives the title the ManagementLink text and gives the icon a CSS class.
            @__output.Write("</span>\r\n                </a>\r\n            </div>\r\n            <div class=\"row\">\r\n                <div class=\"col-auto px-0\">\r\n                    <div class=\"calvanex-auth-users-form-left-side\">\r\n                        <div class=\"calvanex-learning-container\">\r\n                            <div id=\"learning-icon\"></div>\r\n                            <span id=\"learning-title\" class=\"calvanex-learning-container-title\"></span>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n                <div class=\"col-auto px-0\">\r\n                    <div class=\"calvanex-auth-users-form-right-side\">\r\n                        <div class=\"calvanex-auth-users-form-main\">\r\n                            <div class=\"calvanex-auth-title\">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.LoginSystemTitle);
            @__output.Write("</div>\r\n                            \r\n                            <div class=\"calvanex-auth-users-login-container\">\r\n                                <div class=\"calvanex-auth-users-form-login-title\">");
            // The label and the input take the name and id Login from the getter looked up on
            // IAuthViewModel. The script depends on that id through $('#Login').
            @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Auth.ViewModels.IAuthViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.IAuthViewModel, string>>(System.Linq.Expressions.Expression.Property(p1, typeof(Calvanex.Auth.ViewModels.IAuthViewModel).GetMethod("get_Login", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p1})));
            @__output.Write("</div>\r\n                                ");
            // The placeholder comes from the localized TypeLogin text, and autofocus puts the
            // cursor here on load. When the inputs sit inside the submitted form, the browser's
            // required check runs before the submit event fires, so the script's own empty-field
            // test is a second guard.
            @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Auth.ViewModels.IAuthViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.IAuthViewModel, string>>(System.Linq.Expressions.Expression.Property(p2, typeof(Calvanex.Auth.ViewModels.IAuthViewModel).GetMethod("get_Login", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p2}), new {
                    @class = "calvanex-auth-users-form-login-input", 
                    placeholder = Calvanex.I18N.Calvanex.Auth.TypeLogin, 
                    required = "required", 
                    autofocus = "autofocus"}));
            // The server-side message for Login lands in this div. On a failed AJAX login the
            // script writes into the span inside it, so if the helper emits no span, that text
            // update matches nothing and is skipped.
            @__output.Write("\r\n                                <div id=\"login-error\" class=\"calvanex-auth-users-form-input-error-title\">");
            @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Auth.ViewModels.IAuthViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.IAuthViewModel, string>>(System.Linq.Expressions.Expression.Property(p3, typeof(Calvanex.Auth.ViewModels.IAuthViewModel).GetMethod("get_Login", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p3})));
            @__output.Write("</div>\r\n                            </div>\r\n                            \r\n                            <div class=\"calvanex-auth-users-password-container\">\r\n                                <div class=\"calvanex-auth-users-form-password-title\">");
            @__output.Write(global::System.Web.Mvc.Html.LabelExtensions.LabelFor<Calvanex.Auth.ViewModels.IAuthViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.IAuthViewModel, string>>(System.Linq.Expressions.Expression.Property(p4, typeof(Calvanex.Auth.ViewModels.IAuthViewModel).GetMethod("get_Password", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p4})));
            @__output.Write("</div>\r\n                                ");
            // Built with TextBoxFor, but the supplied type attribute makes it a password input.
            // The eye-icon handlers switch that type between text and password by the id Password,
            // which the script also reads when posting.
            @__output.Write(global::System.Web.Mvc.Html.InputExtensions.TextBoxFor<Calvanex.Auth.ViewModels.IAuthViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.IAuthViewModel, string>>(System.Linq.Expressions.Expression.Property(p5, typeof(Calvanex.Auth.ViewModels.IAuthViewModel).GetMethod("get_Password", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p5}), new {
                    type = "password", 
                    @class = "calvanex-auth-users-form-password-input", 
                    placeholder = Calvanex.I18N.Calvanex.Auth.TypePassword, 
                    required = "required"}));
            // The eye icon sits between the password input and its error div; it has no behavior
            // beyond the script's mouse handlers.
            @__output.Write("\r\n                                <i id=\"calvanex-password-eye\" class=\"calvanex-password-eye-icon\"></i>\r\n                                <div id=\"password-error\" class=\"calvanex-auth-users-form-input-error-title\">");
            @__output.Write(global::System.Web.Mvc.Html.ValidationExtensions.ValidationMessageFor<Calvanex.Auth.ViewModels.IAuthViewModel, string>(Html, System.Linq.Expressions.Expression.Lambda<System.Func<Calvanex.Auth.ViewModels.IAuthViewModel, string>>(System.Linq.Expressions.Expression.Property(p6, typeof(Calvanex.Auth.ViewModels.IAuthViewModel).GetMethod("get_Password", ((System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance) 
                            | System.Reflection.BindingFlags.NonPublic), null, new System.Type[0], null)), new System.Linq.Expressions.ParameterExpression[] {
                            p6})));
            // A plain submit button: it only submits an enclosing form, and the script's submit
            // handlers then decide what is sent.
            @__output.Write("</div>\r\n                            </div>\r\n\r\n                            <button class=\"calvanex-auth-users-form-login-button\" type=\"submit\">");
            @__output.Write(Calvanex.I18N.Calvanex.Auth.Continue);
            // authentication posts only when both #Login and #Password have non-empty values,
            // because val() returns an empty string for a blank box. A truthy loginErrorMessage in
            // the reply is shown under both fields and marks both inputs input-validation-error
            // with aria-invalid=true; otherwise the browser goes to data.url. encrypt parses the
            // key and IV as UTF-8 bytes and calls CryptoJS AES, which defaults to CBC mode with
            // PKCS7 padding and returns Base64 text. The receiving action must decrypt with the
            // same key, IV, mode and padding.
            @__output.Write("</button>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<script> \r\n    function authentication(urlAction) {\r\n        if ($(\'#Login\').val() && $(\'#Password\').val()) {\r\n            $.post(urlAction,\r\n                {   ReturnUrl : $(\'#ReturnUrl\').val(),\r\n                    Login: encrypt($(\'#Login\').val()),\r\n                    Password: encrypt($(\'#Password\').val())\r\n                },\r\n                function (data) {\r\n                    if (data.loginErrorMessage) {\r\n                        $(\'#login-error span\').text(data.loginErrorMessage);\r\n                        $(\'.calvanex-auth-users-login-container input\').addClass(\'input-validation-error\').attr(\'aria-invalid\', \'true\');\r\n\r\n                        $(\'#password-error span\').text(data.loginErrorMessage);\r\n                        $(\'.calvanex-auth-users-password-container input\').addClass(\'input-validation-error\').attr(\'aria-invalid\', \'true\');\r\n\r\n                        return;\r\n                    }\r\n                    window.location.href = data.url;\r\n                });\r\n        }           \r\n    }\r\n\r\n    function encrypt(data) {\r\n        var key = CryptoJS.enc.Utf8.parse(\'AES_KEY_PLACEHOLDER\');\r\n        var iv = CryptoJS.enc.Utf8.parse(\'AES_IV_PLACEHOLDER\');\r\n        return CryptoJS.AES.encrypt(data, key, { iv: iv }).toString();\r\n    }\r\n    $(function() {\r\n\r\n        $(\'#authEx\').on(\'submit\', function (event) {\r\n            event.preventDefault();\r\n            authentication(\'");
            // Url.Action resolves the User action of AuthUser on the server, and the result is
            // written inside a single-quoted script string for the #authEx handler. If no route
            // matches, it yields null, nothing is written, and the post goes to an empty URL,
            // which is the current page.
            @__output.Write(this.Url.Action("User", "AuthUser"));
            @__output.Write("\');\r\n        });\r\n\r\n        $(\'#auth\').on(\'submit\', function (event) {\r\n            event.preventDefault();\r\n            authentication(\'");
            // The #auth handler posts to the Admin action of AuthAdmin instead. Both handlers
            // share authentication and differ only in this URL.
            @__output.Write(this.Url.Action("Admin", "AuthAdmin"));
            @__output.Write("\');\r\n        });     \r\n\r\n        $(\'#learning-title\').append(\'");
            // The localized ManagementLink text is written inside a single-quoted script literal
            // and appended to the left-side title on load.
            @__output.Write(Calvanex.I18N.Calvanex.Admin.ManagementLink);
            // Pressing the mouse on the eye shows the password as plain text, and releasing it or
            // moving the pointer off restores type=password, so the text is visible only while
            // pressed. The final call passes the right-side panel to $.Calvanex.captureTabKey.
            @__output.Write("\');\r\n        $(\'#learning-icon\').addClass(\'calvanex-system-management-icon\');\r\n\r\n        $(\"#calvanex-password-eye\").mousedown(function () {\r\n            $(\"#Password\").attr(\"type\", \"text\");\r\n        });\r\n\r\n        $(\"#calvanex-password-eye\").mouseup(function () {\r\n            $(\"#Password\").attr(\"type\", \"password\");\r\n        });\r\n\r\n        $(\"#calvanex-password-eye\").mouseout(function () {\r\n            $(\"#Password\").attr(\"type\", \"password\");\r\n        });\r\n        $.Calvanex.captureTabKey($(\'.calvanex-auth-users-form-right-side\'));\r\n    });\r\n</script>");
        }
        
        private void @__BuildControlTree(Calvanex.Auth.Views.Private.AuthFormUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.@__RenderTree));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(AuthFormUserControl.@__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
