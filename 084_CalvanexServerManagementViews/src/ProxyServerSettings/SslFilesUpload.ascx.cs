/*
 * Renders the SSL part of the proxy server settings view: an inline script followed by a form
 * table with a UseSsl checkbox, certificate and private key file inputs, and a save button. On the
 * server, the model's UseProxyServer, IsCertificateFileExist and IsPrivateKeyFileExist flags
 * decide which jQuery statements go into the page-ready handler. That sets the starting visibility
 * and checked state of the "file already on server" checkboxes and the file inputs. In the
 * browser, saveSslSettings checks that each file is either on the server or chosen, then posts the
 * chosen files as FormData to the SaveSslSettings action. FrameworkInitialize installs
 * __RenderTree as the render method, so all markup is written in one pass.
 */
namespace Calvanex.ServerManagement.Views.ProxyServerSettings {
    public class SslFilesUploadUserControl : System.Web.Mvc.ViewUserControl<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel> {
        /// <summary>
        /// Static, so it is shared by every instance; the first constructor call sets it and
        /// nothing else in this class reads it.
        /// </summary>
        private static bool __initialized;
        /// <summary>
        /// Never assigned in this class, so FrameworkInitialize hands SetStringResourcePointer the
        /// field's default value.
        /// </summary>
        private static object __stringResource;
        /// <summary>
        /// Static backing store for AutoHandlers, so a value set through one instance is seen by
        /// all of them.
        /// </summary>
        private static int __autoHandlers;
        public SslFilesUploadUserControl() {
            ((System.Web.UI.TemplateControl)this).AppRelativeVirtualPath = "~/Views/ProxyServerSettings/SslFilesUpload.ascx";
            if (!__initialized) {
                __initialized = true;
            }
        }
        [System.Obsolete]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        /// <summary>
        /// Read from the current request's HttpContext, so it can only be used while a request is
        /// being handled.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        /// Casts through object to DefaultProfile; if the context's profile is of another type, the
        /// cast throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)(object)this.Context.Profile;
            }
        }
        /// <summary>
        /// Writes the script before the table, but the statements run inside $(function), after the
        /// DOM is ready, so the elements they look up by id already exist.
        /// </summary>
        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<script type=\"text/javascript\">\n    $(function () {\n        $(\"#validationForCertFile\").hide();\n        $(\"#validationForKeyFile\").hide();\n\n        ");
            // With no proxy server, UseSsl is disabled here. The later "UseSsl disabled" test in
            // the ready handler then also disables both file inputs and both server-file
            // checkboxes.
            if (!base.Model.UseProxyServer) {
                __output.Write("\n            $(\"#UseSsl\").prop(\"disabled\", true);\n            $(\"#SaveSslSettingsButton\").prop(\"disabled\", true);\n        ");
            }
            // For example, IsCertificateFileExist false hides and unchecks the checkbox cell and
            // shows the file input; true shows it checked and hides the input. saveSslSettings
            // reads that checked state as "the certificate is already on the server".
            if (!base.Model.IsCertificateFileExist) {
                __output.Write("\n            $(\"#checkboxForCertFile\").hide();\n            $(\"#checkboxForCertFile>input\")[0].checked = false;\n            $(\"#IsCertificateFileExist\").show();\n        ");
            } else {
                __output.Write("\n            $(\"#checkboxForCertFile\").show();\n            $(\"#checkboxForCertFile>input\")[0].checked = true;\n            $(\"#IsCertificateFileExist\").hide();\n        ");
            }
            // Same choice as for the certificate, applied to the private key checkbox cell and
            // file input.
            if (!base.Model.IsPrivateKeyFileExist) {
                __output.Write("\n            $(\"#checkboxForKeyFile\").hide();\n            $(\"#checkboxForKeyFile>input\")[0].checked = false;\n            $(\"#IsPrivateKeyFileExist\").show();\n        ");
            } else {
                __output.Write("\n            $(\"#checkboxForKeyFile\").show();\n            $(\"#checkboxForKeyFile>input\")[0].checked = true;\n            $(\"#IsPrivateKeyFileExist\").hide();\n        ");
            }
            // When UseSsl is checked and a file is neither marked on the server nor chosen, its
            // red message is shown, the button is re-enabled and nothing is sent. For example, an
            // unchecked cert box and an empty cert input stop the post. Clicking a checkbox cell
            // unchecks it and swaps in the file input. After any response the button is
            // re-enabled. Only a 200 whose JSON has Success true turns every unchecked box back to
            // checked and hides its input.
            __output.Write("\n\n        if (!$(\"#UseSsl\")[0].checked || $(\"#UseSsl\")[0].disabled) {\n            $(\"#IsCertificateFileExist\").prop(\"disabled\", true);\n            $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", true);\n            $(\"#checkboxForCertFile>input\").prop(\"disabled\", true);\n            $(\"#checkboxForKeyFile>input\").prop(\"disabled\", true);\n        }\n\n        $(\"#UseSsl\").click(function () {\n            if ($(\"#UseSsl\")[0].checked) {\n                $(\"#IsCertificateFileExist\").prop(\"disabled\", false);\n                $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", false);\n                $(\"#checkboxForCertFile>input\").prop(\"disabled\", false);\n                $(\"#checkboxForKeyFile>input\").prop(\"disabled\", false);\n            }  \n            else {\n                $(\"#IsCertificateFileExist\").prop(\"disabled\", true);\n                $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", true);\n                $(\"#checkboxForCertFile>input\").prop(\"disabled\", true);\n                $(\"#checkboxForKeyFile>input\").prop(\"disabled\", true);\n            } \n        });\n\n        $(\"#checkboxForCertFile\").click(function () {\n            $(\"#checkboxForCertFile>input\")[0].checked = false;\n            $(\"#checkboxForCertFile\").hide();\n            $(\"#IsCertificateFileExist\").show();\n        });\n\n        $(\"#checkboxForKeyFile\").click(function () {\n            $(\"#checkboxForKeyFile>input\")[0].checked = false;\n            $(\"#checkboxForKeyFile\").hide();\n            $(\"#IsPrivateKeyFileExist\").show();\n        });\n    });\n\n    function saveSslSettings() {\n        $(\"#validationForCertFile\").hide();\n        $(\"#validationForKeyFile\").hide();\n        $(\"#SaveSslSettingsButton\").prop(\"disabled\", true);\n\n        var certFileExistsOnServer = $(\"#checkboxForCertFile>input\")[0].checked;\n        var keyFileExistsOnServer = $(\"#checkboxForKeyFile>input\")[0].checked;\n\n        var certFile = $('#IsCertificateFileExist')[0].files[0];\n        var keyFile = $('#IsPrivateKeyFileExist')[0].files[0];\n\n        if ((!certFileExistsOnServer && !certFile) && $('#UseSsl')[0].checked)\n            $(\"#validationForCertFile\").show();\n\n        if ((!keyFileExistsOnServer && !keyFile) && $('#UseSsl')[0].checked)\n            $(\"#validationForKeyFile\").show();\n\n        if (((!certFileExistsOnServer && !certFile) || (!keyFileExistsOnServer && !keyFile)) && $('#UseSsl')[0].checked) {\n            $(\"#SaveSslSettingsButton\").prop(\"disabled\", false);\n            return;\n        }\n\n        var formData = new FormData();\n        formData.append('CertFile', certFile);\n        formData.append('KeyFile', keyFile);\n\n        var xhr = new XMLHttpRequest();\n        xhr.open('POST', '");
            // Url.Action resolves the route URL, which is written inside the quoted string passed
            // to xhr.open.
            __output.Write(base.Url.Action("SaveSslSettings", "ProxyServerSettings"));
            __output.Write("');\n\n        xhr.onload = function () {\n            if (xhr.status === 200) {\n                if (JSON.parse(xhr.response).Success) {\n                    if ($(\"#checkboxForCertFile>input\")[0].checked === false) {\n                        $(\"#checkboxForCertFile\").show();\n                        $(\"#checkboxForCertFile>input\")[0].checked = true;\n                        $(\"#IsCertificateFileExist\").hide();\n                    }\n                    if ($(\"#checkboxForKeyFile>input\")[0].checked === false) {\n                        $(\"#checkboxForKeyFile\").show();\n                        $(\"#checkboxForKeyFile>input\")[0].checked = true;\n                        $(\"#IsPrivateKeyFileExist\").hide();\n                    }\n                }\n            }\n\n            $(\"#SaveSslSettingsButton\").prop(\"disabled\", false);\n        };\n\n        xhr.send(formData);\n    };\n</script>\n\n<h1>");
            __output.Write(Calvanex.ServerManagement.I18N.ServerManagement.SslSettingsTitle);
            __output.Write("</h1>\t\n<div class=\"tip\">");
            __output.Write(Calvanex.ServerManagement.I18N.ServerManagement.SslTip);
            __output.Write("</div>\n\n<div class=\"block\">\n    <table class=\"form-table\">\n        <tr class=\"first\">\n\t\t    <th>");
            // The helpers take their ids from the property names, for example UseSsl, which are
            // exactly the ids the script selects with $("#UseSsl").
            __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(base.Html, m => m.UseSsl));
            __output.Write("</th>\n            <td class=\"checkbox\">\n                ");
            __output.Write(System.Web.Mvc.Html.InputExtensions.CheckBoxFor(base.Html, m => m.UseSsl));
            __output.Write("\n            </td>\n        </tr>\n        <tr>\n\t\t\t<th>");
            __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(base.Html, m => m.IsCertificateFileExist));
            // The script reaches this bare checkbox as "#checkboxForCertFile>input" and reads its
            // checked flag as the server-file state.
            __output.Write("</th>\n            <td class=\"checkbox\" id=\"checkboxForCertFile\"><input type=\"checkbox\"></td>\n\t\t\t<td>\n                <div id=\"validationForCertFile\"><font color=\"red\">");
            __output.Write(Calvanex.ServerManagement.I18N.ServerManagement.FileRequired);
            __output.Write("</font></div>\n\t\t\t\t<div>");
            // The type attribute passed in takes precedence over the textbox type, so this renders
            // a file input with id IsCertificateFileExist, whose files[0] the script uploads.
            __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(base.Html, m => m.IsCertificateFileExist, new { type = "file" }));
            __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr class=\"last\">\n\t\t\t<th>");
            __output.Write(System.Web.Mvc.Html.LabelExtensions.LabelFor(base.Html, m => m.IsPrivateKeyFileExist));
            __output.Write("</th>\n            <td class=\"checkbox\" id=\"checkboxForKeyFile\"><input type=\"checkbox\"></td>\n\t\t\t<td>\n                <div id=\"validationForKeyFile\"><font color=\"red\">");
            __output.Write(Calvanex.ServerManagement.I18N.ServerManagement.FileRequired);
            __output.Write("</font></div>\n\t\t\t\t<div>");
            // File input with id IsPrivateKeyFileExist, whose files[0] becomes the KeyFile entry
            // of the posted FormData.
            __output.Write(System.Web.Mvc.Html.InputExtensions.TextBoxFor(base.Html, m => m.IsPrivateKeyFileExist, new { type = "file" }));
            // The script disables this button by its id while a save is in flight and re-enables
            // it when validation fails or the request loads.
            __output.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n    </table>\n </div>\n<button id=\"SaveSslSettingsButton\" type=\"submit\" class=\"calvanex-button\" onclick=\"saveSslSettings()\">");
            __output.Write(Calvanex.I18N.PlatformShared.Save);
            __output.Write("</button>");
        }
        /// <summary>
        /// Makes __RenderTree the control's render method, so output comes from that method rather
        /// than from child controls.
        /// </summary>
        private void __BuildControlTree(SslFilesUploadUserControl __ctrl) {
            ((System.Web.UI.Control)__ctrl).SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderTree));
        }
        /// <summary>
        /// The base initialization runs first, then the string resource pointer is set, and only
        /// then is the render delegate installed.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
        }
        static SslFilesUploadUserControl() {
        }
    }
}
