/*
 * Renders the sign-in form for the auth view model as one block of HTML: a style sheet with a
 * separate layout for screens up to 961px wide, the login and password fields with their labels
 * and validation messages, and a script that drives them in the browser. FrameworkInitialize
 * registers __RenderTree as the render delegate, so the whole output comes from that one method
 * when the control renders. Localized texts and a routed URL are written on the server between
 * literal fragments. In the browser, the form's submit is intercepted, and the login and password
 * are AES-encrypted and posted by AJAX. The reply either marks the fields invalid or redirects the
 * page.
 */
using Calvanex.Auth;
using Calvanex.Auth.ViewModels;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.Mvc.Html;
using System.Web.Routing;
using Calvanex.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace Calvanex.Auth.Views.Private {
    /// <summary>
    /// The base type is bound to IAuthViewModel, so the Html helpers below resolve Login and
    /// Password on that model through their lambdas.
    /// </summary>
    public class AuthUsersFormUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Auth.ViewModels.IAuthViewModel> {
        #line 3 "..\..\Views\Private\AuthUsersForm.ascx"
        #line default
        #line hidden
        /// <summary>
        /// The field is static, so one flag is shared by every instance in the application domain.
        /// The first constructor call sets it to true, and it stays true for every later instance.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        /// <summary>
        /// This is the backing store for AutoHandlers. Because it is static, a value set through
        /// one instance is seen by all instances.
        /// </summary>
        private static int __autoHandlers;
        
        public AuthUsersFormUserControl() {
            // The app-relative virtual path ties this control to its markup location.
            this.AppRelativeVirtualPath = "~/Views/Private/AuthUsersForm.ascx";
            if (!__initialized) {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Auto-handler method wiring is obsolete. Please use application configuration to customize request handling behavior.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Returns the HttpApplication instance for this Web application.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Returns the specialized Profile for the current request.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                // The request's profile is cast to DefaultProfile. A profile of any other type
                // throws InvalidCastException here, and a null profile yields null.
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the whole control output to __output in document order: styles, then markup, then
        /// script. Literal fragments alternate with values evaluated on the server. Each value
        /// lands exactly where the previous fragment stops, sometimes inside an HTML element and
        /// sometimes inside a script string literal.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            
            #line 3 "..\..\Views\Private\AuthUsersForm.ascx"
            // Desktop rules come first, and the media block for widths up to 961px restyles the
            // same classes. Inside that block some selectors appear twice, and the later one wins
            // by cascade order. For example, .auth-form first gets width 396px and padding-top
            // 30px, then width 100% and padding-top 20px, so narrow screens get the full-width
            // version. Likewise .login-button-container gets margin-top 50px and later display
            // none, which hides the submit button there. The password input has border-width 0 and
            // .password-block draws its border, which is why the script copies the error class
            // onto that wrapper.
            __output.Write(@"<style>

    .calvanex-auth-users-form-right-side {
        position: relative;
    }

    .calvanex-auth-users-form-login-input::placeholder,
    .calvanex-auth-users-form-password-input::placeholder {
        font-style: normal;
    }

    .password-block:has(input:-webkit-autofill) {
        background-color: #e8f0fe;
    }

    .calvanex-auth-users-login-container {
        min-height: 90px;
        height: inherit;
    }

    .calvanex-auth-users-form-input-error-title {
        width: 376px;
        word-break: break-word;
        font-style: normal;
    }

    .login-button-container .calvanex-auth-users-form-login-button {
        position: absolute;
        right: 34px;
        bottom: 28px;
        margin-left: 0;
        margin-top: 0;
    }

    .login-button-container-m {
        display: none;
        position: absolute;
        z-index: 90;
        width: 100%;
        padding: 0px 16px 16px 16px;
        bottom: 0px;
    }

    .password-block .calvanex-auth-users-form-password-input {
        border-width: 0px !important;
        height: 30px;
        margin: 0px;
        padding: 0px;
    }

    .password-block .calvanex-password-eye-icon {
        position:inherit !important;
        margin-left: 0px !important;
        margin-top: 0px !important;
    }

    .password-block {
        display: flex;
        align-items: center;
        border: solid 1px #90a4ae;
        border-radius: 8px;
        margin: 7px 0 0;
        padding: 2px 16px 2px 16px;
        width: 400px;
    }

    .password-block:focus-within {
        border: solid 1px rgba(45, 137, 220, 0.5) !important;
    }

    .background-m {
        display: none;
    }

    .calvanex-login-drop-icon {
        display: none;
    }

    @media screen and (max-width: 961px) {
        .password-block {
            padding-left: 9px;
            padding-right: 9px;
            background-color: #FFF !important;
        }

        .header-main-container {
            height: 60px;
        }

        .header-main-container a.logo-enterprise,
        .header-main-container a.logo-calvanex {
            height: 100%;
            background-size: 80% 80%;
            background-position: left -25px center;
        }

        #authEx .container.h-100 {
            max-width: 100%;  
            padding-right: 0;
            padding-left: 0;
        }
        
        .auth-form {
            width: 396px;
            padding-top: 30px;
            margin: 0 auto;
            flex-direction: column;
        }

        .form-container {
            margin-right: 0;
            margin-left: 0;
        }

        .calvanex-auth-users-background {
            height: calc(100% - 112px);
            background-image: none;
            z-index: 100;
        }

        .auth-header.row {
            margin-left: 0;
            margin-right: 0;
        }

        .calvanex-auth-users-form-left-side {
            height: 100%;
            width: 100%;
            margin-bottom: 10px;
            box-shadow: none;
            background-image: none;
        }

        .calvanex-auth-users-login-container,
        .calvanex-auth-users-password-container {
            height: 100%;
            margin-top: 30px;
            position: relative;
        }

        .calvanex-auth-users-login-container {
            min-height: inherit;
        }

        #learning-icon {
            display: none;
        }

        .calvanex-learning-container-title {
            font-size: 20px;
            color: #212529;
        }

        .calvanex-learning-container {
            position: relative;
            padding-top: 0;
            padding-left: 0;
        }

        .calvanex-auth-users-container {
            height: 100%;
            width: 100%;
            min-width: auto;
            max-width: none;
            padding-right: 0;
            padding-left: 0;
        }

        .calvanex-auth-users-form-right-side {
            width: 100%;
            background-color: inherit;
            box-shadow: none;
            border: none;
            height: auto;
        }

        #learning-title {
            font-family: Roboto;
            font-size: 26px;
            font-weight: bold;
        }

        .calvanex-auth-title {
            font-family: Roboto;
            font-size: 20px;
            font-weight: 500;
            text-align: center;
            color: #212529;
            font-size: 20px;
        }

        .dropdown-label {
            color: #212529;
        }

        input.calvanex-auth-users-form-login-input {
            height: 36px;
            border-radius: 4px;
            -webkit-box-shadow: 0 0 0px 1000px #FFF inset;
        }

        .password-block {
            width: 100%;
            border-radius: 4px;
            position: relative;
        }

        .password-block .calvanex-password-eye-icon {
            height: 30px !important;
        }

        #password-error {
            margin-left: 0px;
        }

        .calvanex-auth-users-form-main {
            margin-left: 0;
            margin-top: 0;
        }

        .login-button-container {
            margin-top: 50px;
            text-align: center;
        }

        .calvanex-auth-users-form-login-button {
            width: 100%;
            height: 36px;
            margin-top: 0;
            margin-right: 0;
            margin-left: 0;
            float: none !important;
            font-size: 12px;
        }

        .calvanex-auth-users-form-login-title label,
        .calvanex-auth-users-form-password-title label {
            font-family: Roboto;
            font-size: 16px;
            color: #212529;
        }

        .calvanex-auth-users-form-login-input,
        .calvanex-auth-users-form-password-input {
            width: 100% !important;
            border-radius: 4px;
            padding-left: 9px;
            padding-right: 29px;
            background-color: #FFF !important;
            -webkit-box-shadow: 0 0 0px 1000px white inset;
        }

        .calvanex-preparation-icon {
            display: none;
        }

        .login-button-container {
            display: none;
        }

        .login-button-container-m {
            display: block;
        }

        .auth-form {
            width: 100%;
            padding-top: 20px;
            padding-left: 16px;
            padding-right: 16px;
        }

        .auth-header.row {
            padding-top: 8px;
            margin-top: 0;
            margin-left: 16px;
        }

        #learning-title {
            font-size: 22px;
        }

        #calvanex-password-eye {
            margin-top: 0px;
        }

        .calvanex-auth-users-form-login-title label, 
        .calvanex-auth-users-form-password-title label,
        .calvanex-auth-users-form-input-error-title {
            font-size: 13px;
        }

        .calvanex-blue-back-to-main-button {
            background-image: none;
            align-items: center;
            gap: 8px;
            display: inline-flex;
        }

        .calvanex-blue-back-to-main-button span.label {
            font-size: 15px;
            margin-left: 0;
        }

        .calvanex-blue-back-to-main-button div.icon {
            margin-left: 0;
            min-width: 24px;
            height: 24px;
            display: block;
            mask-image: var(--icon-back-to-button-mobile);
            mask-size: 24px;
            mask-repeat: no-repeat;
            mask-position: center;
            background-color: var(--color-icon-primary);
        }

        .calvanex-auth-users-form-input-error-title {
            margin-left: 0px;
            width: 100%;
        }
        
        .background-m {
            display: block;
            position: absolute;
            width: 100%;
            height: calc(100% - 60px) !important;
            background-image: var(--icon-background-exam-mobile);
            background-size: cover;
            background-position: center;
        }

        .calvanex-login-drop-icon {
            mask-image: var(--icon-no-done);
            mask-size: 20px;
            mask-repeat: no-repeat;
            mask-position: center;
            background-color: var(--color-icon-gray);
            width: 20px;
            height: 20px;
            position: absolute;
            right: 9px;
            top: 32px;
            display: inline-block;
            cursor: pointer;
            background-repeat: no-repeat;
        }

        .input-validation-error + .calvanex-login-drop-icon {
            mask-image: var(--icon-no-done);
            background-color: var(--color-icon-danger);
        }

        .calvanex-auth-users-form-login-input:focus + .calvanex-login-drop-icon {
            background-color: var(--color-icon-primary);
        }

        .calvanex-password-eye-icon {
            cursor: pointer;
            position: absolute !important;
            display: inline-block;
            right: 0px;
            width: 32px !important;
            height: 20px !important;
        }

        .calvanex-auth-users-form-password-input + .calvanex-password-eye-icon {
            background-color: var(--color-icon-gray) !important;
        }

        .input-validation-error + .calvanex-password-eye-icon {
            width: 20px !important;
            height: 20px !important;
            background-color: var(--color-icon-danger) !important;
        }

        .calvanex-auth-users-form-password-input:focus + .calvanex-password-eye-icon {
            background-color: var(--color-icon-primary) !important;
        }

        .calvanex-auth-users-form-login-input::placeholder {
            color: #919399;
        }

        .calvanex-auth-users-form-password-input::placeholder {
            color: #919399;
        }
    }
</style>

<div class=""container h-100"">
    <div class=""row align-items-center h-100 form-container"">
        <div class=""container calvanex-auth-users-container"">
            <div class=""row auth-header"">
                <a href=""/"" class=""calvanex-blue-back-to-main-button"">
                    <div class=""icon""></div>
                    <span class=""label"">");
            
            #line 578 "..\..\Views\Private\AuthUsersForm.ascx"
             // This is the localized label of the back link, which points to the site root.
             __output.Write(Calvanex.I18N.Calvanex.Auth.ToModeSelection);
            
            #line default
            #line hidden
            // The learning title span is left empty here. The ready handler in the script fills it
            // and sets the icon class according to the ReturnUrl value.
            __output.Write("</span>\n                </a>\n            </div>\n            <div class=\"row auth-form\">\n                <div class=\"col-auto px-0\">\n                    <div class=\"calvanex-auth-users-form-left-side\">\n                        <div class=\"calvanex-learning-container\">\n                            <div id=\"learning-icon\"></div>\n                            <span id=\"learning-title\" class=\"calvanex-learning-container-title\"></span>\n                        </div>\n                    </div>\n                </div>\n                <div class=\"col-auto px-0\">\n                    <div class=\"calvanex-auth-users-form-right-side\">\n                        <div class=\"calvanex-auth-users-form-main\">\n                            <div class=\"calvanex-auth-title\">");
            
            #line 593 "..\..\Views\Private\AuthUsersForm.ascx"
                                                    // This is the localized heading of the form.
                                                    __output.Write(Calvanex.I18N.Calvanex.Auth.Authorization);
            
            #line default
            #line hidden
            __output.Write("</div>\n                            \n                            <div class=\"calvanex-auth-users-login-container\">\n                                <div class=\"calvanex-auth-users-form-login-title\">");
            
            #line 596 "..\..\Views\Private\AuthUsersForm.ascx"
                                                         // LabelFor reads the model metadata for Login. It
                                                         // shows the display name if one is defined,
                                                         // otherwise the member name.
                                                         __output.Write(Html.LabelFor(m => m.Login));
            
            #line default
            #line hidden
            __output.Write("</div>\n                                ");
            
            #line 597 "..\..\Views\Private\AuthUsersForm.ascx"
                            // Every script selector uses the id AuthLogin: the clear icon, the
                            // encryption, the submit check and validation. Renaming it breaks all
                            // of them. The anonymous object's members become attributes, and
                            // @class yields the class attribute. onkeydown calls
                            // checkValidationState, so the field is revalidated while the user
                            // types.
                            __output.Write(Html.TextBoxFor(m => m.Login, new {
                                id = "AuthLogin",
                                AutoComplete = "AuthLogin",
                                @class = "calvanex-auth-users-form-login-input",
                                placeholder = Calvanex.I18N.Calvanex.Auth.TypeLogin,
                                onkeydown = "checkValidationState(event)"
                            }));
            
            #line default
            #line hidden
            // The clear icon must directly follow the input. The CSS sibling selectors
            // (input:focus + icon, .input-validation-error + icon) color it from the input's
            // state, and any element placed between them stops that.
            __output.Write("\n                                <i id=\"calvanex-login-drop\" class=\"calvanex-login-drop-icon\"></i>\n                                <div id=\"login-error\" class=\"calvanex-auth-users-form-input-error-title\">");
            
            #line 604 "..\..\Views\Private\AuthUsersForm.ascx"
                                                             // When ValidationMessageFor renders a span here, the
                                                             // AJAX reply writes the server's message into it
                                                             // through '#login-error span'. If no span is
                                                             // rendered, that selector matches nothing and the
                                                             // message is not shown.
                                                             __output.Write(Html.ValidationMessageFor(m => m.Login));
            
            #line default
            #line hidden
            __output.Write("</div>\n                            </div>\n                            \n                            <div class=\"calvanex-auth-users-password-container\">\n                                <div class=\"calvanex-auth-users-form-password-title\">");
            
            #line 608 "..\..\Views\Private\AuthUsersForm.ascx"
                                                         __output.Write(Html.LabelFor(m => m.Password));
            
            #line default
            #line hidden
            __output.Write("</div>\n                                <div class=\"password-block\">\n                                    ");
            
            #line 609 "..\..\Views\Private\AuthUsersForm.ascx"
                               // The type is set to password through the attribute object. The
                               // required attribute adds the browser's own empty-field check to
                               // this input only. The login input has no such attribute and relies
                               // on the script's non-empty check.
                               __output.Write(Html.TextBoxFor(m => m.Password, new {
                                                        id = "AuthPassword",
                                                        AutoComplete = "AuthPassword",
                                                        type = "password", 
                                                        @class="calvanex-auth-users-form-password-input",
                                                        placeholder = Calvanex.I18N.Calvanex.Auth.TypePassword,
                                                        @required = "required"
                                                    }));
            
            #line default
            #line hidden
            // The eye icon must stay inside .password-block directly after the input. The script
            // toggles the input's type from it, and the CSS + selectors color it from the input's
            // focus and error state.
            __output.Write("\n                                    <i id=\"calvanex-password-eye\" class=\"calvanex-password-eye-icon\"></i>\n                                </div>\n                                <div id=\"password-error\" class=\"calvanex-auth-users-form-input-error-title\">");
            
            #line 614 "..\..\Views\Private\AuthUsersForm.ascx"
                                                             // This follows the same span rule as the login
                                                             // message. The AJAX reply writes here only when it
                                                             // sets passwordErrorToo.
                                                             __output.Write(Html.ValidationMessageFor(m => m.Password));
            
            #line default
            #line hidden
            // This submit button submits the form with id authEx, and the script cancels that
            // submit in favor of the AJAX call. On narrow screens the CSS hides this container.
            __output.Write("</div>\n                            </div>\n                            <div class=\"login-button-container\">\n                                <button class=\"calvanex-auth-users-form-login-button\" type=\"submit\">");
            
            #line 617 "..\..\Views\Private\AuthUsersForm.ascx"
                                                                                         __output.Write(Calvanex.I18N.Calvanex.Auth.Continue);
            
            #line default
            #line hidden
            // authentication posts only when both fields are non-empty; otherwise the cancelled
            // submit does nothing. ReturnUrl is sent as read, while Login and Password go through
            // encrypt first. A reply with loginErrorMessage marks the login input invalid. If
            // passwordErrorToo is also set, that same message is written under the password and
            // the password input is marked too. Any other reply navigates to response.url. On an
            // HTTP failure, the page is replaced with the response body. encrypt parses key and IV
            // as UTF-8 bytes and returns CryptoJS's Base64 ciphertext string.
            __output.Write(@"</button>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
        </div>
    </div>
</div>

<script>
    function authentication(urlAction) {
        if ($('#AuthLogin').val() && $('#AuthPassword').val()) {
            var request = {
                ReturnUrl: $('#ReturnUrl').val(),
                Login: encrypt($('#AuthLogin').val()),
                Password: encrypt($('#AuthPassword').val())
            };

            $.ajax({
                url: urlAction,
                type: 'POST',
                data: request,
                suppressErrors: true,
                success: function (response) {
                    if (response.loginErrorMessage) {
                        $('#login-error span').text(response.loginErrorMessage);
                        $('.calvanex-auth-users-login-container input')
                            .removeClass(""valid"")
                            .addClass('input-validation-error')
                            .attr('aria-invalid', 'true');

                        if (response.passwordErrorToo) {
                            $('#password-error span').text(response.loginErrorMessage);
                            $('.calvanex-auth-users-password-container input')
                                .removeClass(""valid"")
                                .addClass('input-validation-error')
                                .attr('aria-invalid', 'true');
                        }

                        return;
                    }

                    window.location.href = response.url;
                },
                error: function (xhr) {
                    document.open();
                    document.write(xhr.responseText);
                    document.close();
                }
            });
        }           
    }

    function encrypt(data) {
        var key = CryptoJS.enc.Utf8.parse('<AES_KEY>');
        var iv = CryptoJS.enc.Utf8.parse('<AES_IV>');
        return CryptoJS.AES.encrypt(data, key, { iv: iv }).toString();
    }

    $(function () {
        if ($('#AuthLogin').val() === '')
            $(""#calvanex-login-drop"").hide();

        var $password = $(""#AuthPassword"");
        
        if ($('#ReturnUrl').val() === '/Prepare') {
            $('#learning-title').append('");
            
            #line 696 "..\..\Views\Private\AuthUsersForm.ascx"
                                   // The ready handler hides the clear icon when the login is
                                   // empty, then picks the title and icon from the ReturnUrl
                                   // value. '/Prepare' gets this preparation text and the
                                   // preparation icon class. '/Exam' gets the exam text and class.
                                   // Any other value leaves the title empty and the icon unstyled.
                                   __output.Write(Calvanex.I18N.Calvanex.Auth.PreparationMode);
            
            #line default
            #line hidden
            __output.Write("');\n            $(\'#learning-icon\').addClass(\'calvanex-preparation-icon\');\n        } else if ($(\'#ReturnUrl\').val() === \'/Exam\') {\n            $(\'#learning-title\').append(\'");
            
            #line 699 "..\..\Views\Private\AuthUsersForm.ascx"
                                   // This exam title is used only when ReturnUrl is exactly
                                   // '/Exam'. The comparison is case-sensitive, so '/exam' matches
                                   // neither branch.
                                   __output.Write(Calvanex.I18N.Calvanex.Auth.ExamMode);
            
            #line default
            #line hidden
            // Pressing the eye icon shows the password as plain text, and releasing it restores
            // the password type. mouseout also restores the type, so dragging off the icon before
            // releasing cannot leave the password visible. touchstart and touchend do the same on
            // touch screens. Clicking the clear icon empties the login and hides the icon, but
            // only when the login has a value.
            __output.Write("');\n            $(\'#learning-icon\').addClass(\'calvanex-exam-icon\');\n        }\n\n        $(\"#calvanex-password-eye\").mousedown(function () {\n            $password.attr(\"type\", \"text\");\n        });\n\n        $(\"#calvanex-password-eye\").mouseup(function () {\n            $password.attr(\"type\", \"password\");\n        });\n\n        $(\"#calvanex-password-eye\").mouseout(function () {\n            $password.attr(\"type\", \"password\");\n        });\n\n        $(\"#calvanex-password-eye\").on(\'touchstart\', function () {\n            $password.attr(\"type\", \"text\");\n        });\n\n        $(\"#calvanex-password-eye\").on(\'touchend\', function () {\n            $password.attr(\"type\", \"password\");\n        });\n\n        $(\"#calvanex-login-drop\").on(\'click\', function () {\n            if ($(\'#AuthLogin\').val()) {\n                $(\'#AuthLogin\').val(\'\');\n                $(\"#calvanex-login-drop\").hide();\n            }\n        });\n\n        $(\'#authEx\').on(\'submit\', function (event) {\n            event.preventDefault();\n            authentication(\'");
            
            #line 745 "..\..\Views\Private\AuthUsersForm.ascx"
                      // Url.Action resolves the User action of AuthUser through routing on the
                      // server, so the posted URL follows the route table. The result is placed
                      // inside a single-quoted script string. The submit handler calls
                      // preventDefault first, so the form never posts the normal way.
                      __output.Write(Url.Action("User", "AuthUser"));
            
            #line default
            #line hidden
            // The input handler shows the clear icon only while the login is non-empty. A
            // MutationObserver watches just the class attribute of the password input and mirrors
            // input-validation-error onto the surrounding .password-block, which draws the visible
            // border. For example, when validation adds the class to the input, the wrapper gains
            // it too, and removing it clears both. checkValidationState finds the key event's
            // target by its id and calls the validation plugin's valid() on it.
            __output.Write("\');\n        });\n\n        $(\'#AuthLogin\').on(\'input\', function (event) {\n            if ($(\'#AuthLogin\').val() === \'\') {\n                $(\"#calvanex-login-drop\").hide();\n            } else {\n                $(\"#calvanex-login-drop\").show();\n            }\n        });\n\n        var passwordBlock = $(\'#AuthPassword\').closest(\'.password-block\');\n        var errorClass = \'input-validation-error\';\n\n        new MutationObserver(function () {\n            if ($password.hasClass(errorClass))\n                passwordBlock.addClass(errorClass);\n            else\n                passwordBlock.removeClass(errorClass);\n        }).observe($password[0], {\n            attributes: true,\n            attributeFilter: [\'class\']\n        });\n    });\n\n    function checkValidationState(ev) {\n        var element = $(\"#\" + ev.target.id);\n\n        if (element)\n            element.valid();\n    }\n</script>");
        }
        
        private void __BuildControlTree(AuthUsersFormUserControl __ctrl) {
            // Registering __RenderTree as the render delegate makes the control's output come from
            // that method.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the string resource pointer is set, and only
            // then is the render delegate attached.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
    }
}
