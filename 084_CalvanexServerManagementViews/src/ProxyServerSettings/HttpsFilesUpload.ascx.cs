/*
 * Renders the HTTPS section of the proxy server settings page as raw HTML plus an inline script.
 * Render writes a form with a UseHttps checkbox and three file rows (certificate, private key,
 * passphrase), then emits script whose starting show/hide and disabled state is picked from the
 * model's flags. On save, the script checks which files were chosen, reads them as UTF-8 text,
 * joins them, encrypts the result with nacl.box against the server public key taken from the
 * model, and posts it to the SaveHttpsSettings action. The response flags then turn each row back
 * into its "file already stored" checkbox.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.ServerManagement.ViewModels;

namespace Calvanex.ServerManagement.Views.ProxyServerSettings
{
    /// <summary>
    /// View user control typed to ProxyServerSettingsViewModel; the element ids it renders are what
    /// the emitted script looks up, so renaming a model property changes the ids the script must
    /// use.
    /// </summary>
    public class HttpsFilesUploadUserControl : ViewUserControl<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel>
    {
        /// <summary>
        /// Writes the whole control in one pass; Model is dereferenced without a null check, so the
        /// view must be given a model.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            var model = Model;

            writer.Write("<h1>");
            writer.Write(global::Calvanex.I18N.Calvanex.ServerManagement.HttpsSettingsTitle);
            // The localized title and tip texts are written as they are, with no HTML encoding.
            writer.Write("</h1>\t\n<div class=\"tip\">");
            writer.Write(global::Calvanex.I18N.Calvanex.ServerManagement.HttpsTip);
            writer.Write("</div>\n\n<div class=\"block\">\n    <table class=\"form-table\">\n        <tr class=\"first\">\n\t\t    <th>");
            writer.Write(Html.LabelFor(m => m.UseHttps));
            writer.Write("</th>\n            <td class=\"checkbox\">\n                ");
            // CheckBoxFor gives this checkbox the id UseHttps, which the script reads to decide
            // whether the file inputs start enabled; autocomplete off asks the browser not to
            // restore an earlier checked state on reload.
            writer.Write(Html.CheckBoxFor(m => m.UseHttps, new { autocomplete = "off" }));
            writer.Write("\n            </td>\n        </tr>\n        <tr>\n\t\t\t<th>");

            writer.Write(Html.LabelFor(m => m.IsCertificateFileExist));
            // Each file row has two cells: a plain unnamed checkbox inside a td with a fixed id,
            // whose checked state means the file is already stored, and a td holding a required
            // message (hidden at start) and the file input.
            writer.Write("</th>\n            <td class=\"checkbox\" id=\"checkboxForCertFile\"><input type=\"checkbox\"></td>\n\t\t\t<td class=\"hide-elements\">\n                <div id=\"validationForCertFile\"><font color=\"red\">");
            writer.Write(global::Calvanex.I18N.Calvanex.ServerManagement.FileRequired);
            writer.Write("</font></div>\n\t\t\t\t<div>");
            // TextBoxFor with type file yields an input whose id is the property name,
            // IsCertificateFileExist; the script uses that id to read the chosen file, not to post
            // a form value.
            writer.Write(Html.TextBoxFor(m => m.IsCertificateFileExist, new { type = "file" }));
            writer.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr>\n\t\t\t<th>");

            writer.Write(Html.LabelFor(m => m.IsPrivateKeyFileExist));
            writer.Write("</th>\n            <td class=\"checkbox\" id=\"checkboxForKeyFile\"><input type=\"checkbox\"></td>\n\t\t\t<td class=\"hide-elements\">\n                <div id=\"validationForKeyFile\"><font color=\"red\">");
            writer.Write(global::Calvanex.I18N.Calvanex.ServerManagement.FileRequired);
            writer.Write("</font></div>\n\t\t\t\t<div>");
            writer.Write(Html.TextBoxFor(m => m.IsPrivateKeyFileExist, new { type = "file" }));
            writer.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n        <tr class=\"last\">\n\t\t\t<th>");

            writer.Write(Html.LabelFor(m => m.IsPassphraseFileExist));
            // The passphrase row has no required-message div, so the save check never flags a
            // missing passphrase.
            writer.Write("</th>\n            <td class=\"checkbox\" id=\"checkboxForPassphraseFile\"><input type=\"checkbox\"></td>\n\t\t\t<td class=\"hide-elements\">\n\t\t\t\t<div>");
            writer.Write(Html.TextBoxFor(m => m.IsPassphraseFileExist, new { type = "file" }));
            // The button is a submit button; its click handler calls saveHttpsSettings, which
            // sends the data through its own post.
            writer.Write("</div>\n\t\t\t</td>\n\t\t</tr>\n    </table>\n </div>\n<button id=\"save-https-settings-button\" type=\"submit\" class=\"calvanex-button\">");
            writer.Write(global::Calvanex.I18N.PlatformShared.Save);
            // Both required messages start hidden; the C# branches below append more statements
            // into this same ready handler, so they run after these lines and before the shared
            // state code that follows them.
            writer.Write("</button>\n\n<script type=\"text/javascript\">\n    $(function () {\n        $('#save-https-settings-button').on('click', function () {\n            saveHttpsSettings();\n        });\n\n        $(\"#validationForCertFile\").hide();\n        $(\"#validationForKeyFile\").hide();\n\n        ");

            // Without a proxy server the HTTPS checkbox and save button start disabled; the check
            // emitted later sees the disabled checkbox and then also disables every file input and
            // existence checkbox.
            if (!model.UseProxyServer)
            {
                writer.Write("\n            $(\"#UseHttps\").prop(\"disabled\", true);\n            $(\"#save-https-settings-button\").prop(\"disabled\", true);\n        ");
            }

            // For a stored certificate the checked existence box is shown in place of the file
            // input; otherwise the file input is shown and the box is hidden and unchecked. The
            // key and passphrase rows below follow the same pattern.
            if (model.IsCertificateFileExist)
            {
                writer.Write("\n            $(\"#checkboxForCertFile\").show();\n            $(\"#checkboxForCertFile>input\")[0].checked = true;\n            $(\"#IsCertificateFileExist\").hide();\n        ");
            }
            else
            {
                writer.Write("\n            $(\"#checkboxForCertFile\").hide();\n            $(\"#checkboxForCertFile>input\")[0].checked = false;\n            $(\"#IsCertificateFileExist\").show();\n        ");
            }

            if (model.IsPrivateKeyFileExist)
            {
                writer.Write("\n            $(\"#checkboxForKeyFile\").show();\n            $(\"#checkboxForKeyFile>input\")[0].checked = true;\n            $(\"#IsPrivateKeyFileExist\").hide();\n        ");
            }
            else
            {
                writer.Write("\n            $(\"#checkboxForKeyFile\").hide();\n            $(\"#checkboxForKeyFile>input\")[0].checked = false;\n            $(\"#IsPrivateKeyFileExist\").show();\n        ");
            }

            if (model.IsPassphraseFileExist)
            {
                writer.Write("\n            $(\"#checkboxForPassphraseFile\").show();\n            $(\"#checkboxForPassphraseFile>input\")[0].checked = true;\n            $(\"#IsPassphraseFileExist\").hide();\n        ");
            }
            else
            {
                writer.Write("\n            $(\"#checkboxForPassphraseFile\").hide();\n            $(\"#checkboxForPassphraseFile>input\")[0].checked = false;\n            $(\"#IsPassphraseFileExist\").show();\n        ");
            }

            // If HTTPS is unchecked or disabled, all six inputs start disabled; toggling UseHttps
            // enables or disables them together and removes the hide-elements class everywhere.
            // Clicking an existence box swaps it for its file input; for the passphrase it also
            // unchecks the box, which later sends IsPassphraseFile false. saveHttpsSettings
            // accepts three cases: a passphrase needs both certificate and key, a key needs a
            // certificate, and a lone certificate needs a key file or a checked key box. A failing
            // case shows the message, re-enables the button, hides the loader and returns without
            // posting.
            writer.Write("\n\n        if (!$(\"#UseHttps\")[0].checked || $(\"#UseHttps\")[0].disabled) {\n            $(\"#IsCertificateFileExist\").prop(\"disabled\", true);\n            $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", true);\n            $(\"#IsPassphraseFileExist\").prop(\"disabled\", true);\n            $(\"#checkboxForCertFile>input\").prop(\"disabled\", true);\n            $(\"#checkboxForKeyFile>input\").prop(\"disabled\", true);\n            $(\"#checkboxForPassphraseFile>input\").prop(\"disabled\", true);\n        }\n\n        $(\"#UseHttps\").on('click', function () {\n            $('.hide-elements').removeClass('hide-elements');\n            if ($(\"#UseHttps\")[0].checked) {\n                $(\"#IsCertificateFileExist\").prop(\"disabled\", false);\n                $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", false);\n                $(\"#IsPassphraseFileExist\").prop(\"disabled\", false);\n                $(\"#checkboxForCertFile>input\").prop(\"disabled\", false);\n                $(\"#checkboxForKeyFile>input\").prop(\"disabled\", false);\n                $(\"#checkboxForPassphraseFile>input\").prop(\"disabled\", false);\n            } else {\n                $(\"#IsCertificateFileExist\").prop(\"disabled\", true);\n                $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", true);\n                $(\"#IsPassphraseFileExist\").prop(\"disabled\", true);\n                $(\"#checkboxForCertFile>input\").prop(\"disabled\", true);\n                $(\"#checkboxForKeyFile>input\").prop(\"disabled\", true);\n                $(\"#checkboxForPassphraseFile>input\").prop(\"disabled\", true);\n            } \n        });\n\n        $(\"#checkboxForCertFile\").on('click', function () {\n            $(\"#checkboxForCertFile\").hide();\n            $(\"#IsCertificateFileExist\").show();\n        });\n\n        $(\"#checkboxForKeyFile\").on('click', function () {\n            $(\"#checkboxForKeyFile\").hide();\n            $(\"#IsPrivateKeyFileExist\").show();\n        });\n\n        $(\"#checkboxForPassphraseFile\").on('click', function () {\n            $(\"#checkboxForPassphraseFile\").hide();\n            $(\"#checkboxForPassphraseFile>input\")[0].checked = false;\n            $(\"#IsPassphraseFileExist\").show();\n        });\n    });\n\n    function saveHttpsSettings() {\n        $(\"#validationForCertFile\").hide();\n        $(\"#validationForKeyFile\").hide();\n        $(\"#save-https-settings-button\").prop(\"disabled\", true);\n\n        $.Calvanex.showLoader();\n        \n        var certFileElement = $('#IsCertificateFileExist')[0];\n        var keyFileElement = $('#IsPrivateKeyFileExist')[0];\n        var passphraseFileElement = $('#IsPassphraseFileExist')[0];\n\n        var certFile = null;\n        var keyFile = null;\n        var passphraseFile = null;\n\n        if (passphraseFileElement.files.length > 0) {\n            if (certFileElement.files.length === 0 || keyFileElement.files.length === 0) {\n                if (certFileElement.files.length === 0) {\n                    $(\"#checkboxForCertFile\").hide();\n                    $(\"#IsCertificateFileExist\").show();\n                    $(\"#validationForCertFile\").show();\n                    $(\"#checkboxForCertFile>input\")[0].checked = false;\n                }\n\n                if (keyFileElement.files.length === 0) {\n                    $(\"#checkboxForKeyFile\").hide();\n                    $(\"#IsPrivateKeyFileExist\").show();\n                    $(\"#validationForKeyFile\").show();\n                    $(\"#checkboxForKeyFile>input\")[0].checked = false;\n                }\n\n                $(\"#save-https-settings-button\").prop(\"disabled\", false);\n                $.Calvanex.hideLoader();\n                return;\n            }\n\n            passphraseFile = passphraseFileElement.files[0];\n            certFile = certFileElement.files[0];\n            keyFile = keyFileElement.files[0];\n        } else {\n            if (keyFileElement.files.length > 0) {\n                if (passphraseFileElement.files.length === 0) {\n                    $(\"#checkboxForPassphraseFile\").hide();\n                    $(\"#IsPassphraseFileExist\").show();\n                    $(\"#checkboxForPassphraseFile>input\")[0].checked = false;\n                }\n\n                if (certFileElement.files.length === 0) {\n                    $(\"#validationForCertFile\").show();\n                    $(\"#checkboxForCertFile\").hide();\n                    $(\"#IsCertificateFileExist\").show();\n                    $(\"#checkboxForCertFile>input\")[0].checked = false;\n                    $(\"#save-https-settings-button\").prop(\"disabled\", false);\n                    $.Calvanex.hideLoader();\n                    return;\n                }\n\n                keyFile = keyFileElement.files[0];\n                certFile = certFileElement.files[0];\n\n                if (passphraseFileElement.files.length > 0) {\n                    passphraseFile = passphraseFileElement.files[0];\n                }\n            } else {\n                if (certFileElement.files.length > 0) {\n                    if (($(\"#checkboxForKeyFile>input\")[0].checked != true) && (keyFileElement.files.length === 0)) {\n                        $(\"#validationForKeyFile\").show();\n                        $(\"#checkboxForKeyFile\").hide();\n                        $(\"#IsPrivateKeyFileExist\").show();\n                        $(\"#checkboxForKeyFile>input\")[0].checked = false;\n                        $(\"#save-https-settings-button\").prop(\"disabled\", false);\n                        $.Calvanex.hideLoader();\n                        return;\n                    }\n\n                    certFile = certFileElement.files[0];\n\n                    if (keyFileElement.files.length > 0) {\n                        keyFile = keyFileElement.files[0];\n                    }\n\n                    if (passphraseFileElement.files.length > 0) {\n                        passphraseFile = passphraseFileElement.files[0];\n                    }\n                }\n            }\n        }\n        \n        Q.all([loadFile(certFile), loadFile(keyFile), loadFile(passphraseFile)]).then(function (values) {\n            var certFileContent = values[0];\n            var keyFileContent = values[1];\n            var passphraseFileContent = values[2];\n\n            var messageBody = certFileContent + \"#**#\" + keyFileContent + \"#**#\" + passphraseFileContent;\n\n            var serverPublicIK = new Uint8Array(");
            // PublicIK4Script is written unencoded as the argument to new Uint8Array, so its text
            // must be a script expression that constructor accepts.
            writer.Write(model.PublicIK4Script);
            // A fresh 24-byte random nonce and a new key pair are made for each save; nacl.box
            // encrypts the UTF-8 bytes of messageBody with the server public key and the new
            // secret key. setPrivateKey then overwrites the secret key, so it must run after the
            // box is computed; the request carries only the public key, nonce and box. With no
            // files chosen, each load resolves to "", and messageBody becomes "#**##**#".
            writer.Write(");\n\n            var nonce = nacl.randomBytes(24);\n\n            var keyPair = nacl.box.keyPair();\n\n            var box = nacl.box(\n                nacl.util.decodeUTF8(messageBody),\n                nonce,\n                serverPublicIK,\n                keyPair.secretKey\n            );\n\n            setPrivateKey(keyPair, 0);\n\n            var request = {\n                UseHttps: $('#UseHttps')[0].checked,\n                Box: box,\n                ClientPublicKey: keyPair.publicKey,\n                Nonce: nonce,\n                IsPassphraseFile: $(\"#checkboxForPassphraseFile>input\")[0].checked\n            };\n\n            $.post({\n                url: '");
            // Url.Action builds the route URL for SaveHttpsSettings on ProxyServerSettings,
            // written inside a single-quoted script string.
            writer.Write(Url.Action("SaveHttpsSettings", "ProxyServerSettings"));
            // global false keeps this request out of jQuery's global ajax events. On any reply the
            // loader is hidden and the button re-enabled first; on success each returned existence
            // flag turns its row back into a checked box, and the file inputs are cleared so a
            // later save reads only newly chosen files. Without success the server's error text is
            // shown, or the localized fallback when it has none.
            writer.Write("',\n                data: request,\n                global: false,\n                success: function (response) {\n                    $(\"#validationForCertFile\").hide();\n                    $(\"#validationForKeyFile\").hide();\n                    $(\"#save-https-settings-button\").prop(\"disabled\", false);\n                    $.Calvanex.hideLoader();\n\n                    if (response.success) {\n                        $.Calvanex.showNewSuccess(response.status.successMessage);\n\n                        if (response.isCertFileExist) {\n                            $(\"#checkboxForCertFile\").show();\n                            $(\"#checkboxForCertFile>input\")[0].checked = true;\n                            $(\"#IsCertificateFileExist\").hide();\n                        }\n\n                        if (response.isKeyFileExist) {\n                            $(\"#checkboxForKeyFile\").show();\n                            $(\"#checkboxForKeyFile>input\")[0].checked = true;\n                            $(\"#IsPrivateKeyFileExist\").hide();\n                        }\n\n                        if (response.isPassphraseFileExist) {\n                            $(\"#checkboxForPassphraseFile\").show();\n                            $(\"#checkboxForPassphraseFile>input\")[0].checked = true;\n                            $(\"#IsPassphraseFileExist\").hide();\n                        }\n\n                        certFileElement.value = null;\n                        keyFileElement.value = null;\n                        passphraseFileElement.value = null;\n                    } else {\n                        if (response.status.errorMessage) {\n                            $.Calvanex.showNewError(response.status.errorMessage);\n                        } else {\n                            $.Calvanex.showNewError('");
            writer.Write(global::Calvanex.I18N.Calvanex.ServerManagement.InvalidHttpsSettings);
            // A failed request hides the loader and shows the reload message; the save button
            // stays disabled.
            writer.Write("');\n                        }\n                        $(\"#save-https-settings-button\").prop(\"disabled\", false);\n                        return;\n                    }\n                },\n                dataType: 'json',\n            }).fail(function () {\n                $.Calvanex.hideLoader();\n                $.Calvanex.showNewError('");
            writer.Write(global::Calvanex.I18N.Calvanex.ServerManagement.ReloadPage);
            // If reading a file fails, Q.all rejects and this handler re-enables the button and
            // hides the loader without posting. loadFile wraps FileReader in a Q deferred: it
            // resolves with the file's text read as UTF-8, rejects with reader.error, and resolves
            // to "" when no file is given. setPrivateKey writes byteValue into every byte of the
            // secret key array, then replaces the property with a new 32-byte array, which starts
            // as all zeros.
            writer.Write("');\n            });\n        }, function () {\n            $(\"#save-https-settings-button\").prop(\"disabled\", false);\n            $.Calvanex.hideLoader();\n        });\n    };\n\n    function loadFile(file) {\n        var d = Q.defer();\n\n        if (file) {\n            var reader = new FileReader();\n            reader.onload = function (evt) {\n                d.resolve(evt.target.result);\n            };\n            reader.onerror = function () {\n                d.reject(reader.error);\n            };\n\n            reader.readAsText(file, \"UTF-8\");\n        } else {\n            d.resolve(\"\");\n        }\n\n        return d.promise;\n    };\n\n    function setPrivateKey(keyPair, byteValue) {\n        for (var i = 0; i < keyPair.secretKey.length; i++) {\n            keyPair.secretKey[i] = byteValue;\n        }\n\n        keyPair.secretKey = new Uint8Array(32);\n    };\n</script>");
        }
    }
}
