/*
 * Renders the proxy server settings page into two content regions of the shared server-management
 * master page: one holds client script, the other holds the form. The form takes a briefing port,
 * a use-proxy checkbox, a host name and a port, followed by a save button and the SSL upload
 * partial. When the user saves, the script first sets the required rules, posts the values to the
 * SaveSettings action as JSON, and then enables or disables the SSL controls based on the reply.
 * FrameworkInitialize registers both render methods, and they run when the master page renders the
 * matching placeholders.
 */
#pragma warning disable 1591

using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.UI;
using Calvanex.ServerManagement.ViewModels;

namespace Calvanex.ServerManagement.Views.ProxyServerSettings {
    public class IndexPage : global::Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.ServerManagement.ViewModels.ProxyServerSettingsViewModel> {
        /// <summary>
        /// Assigned to MasterPageFile during FrameworkInitialize rather than in markup.
        /// </summary>
        private const string MasterPage = "/Views/Shared/ServerManagement.master";

        public IndexPage() {
            AppRelativeVirtualPath = "~/Views/ProxyServerSettings/Index.aspx";
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // This has to happen here, before the master page is loaded, because ASP.NET rejects
            // changes to MasterPageFile after PreInit.
            MasterPageFile = MasterPage;
            InitializeCulture();
            // The first argument must match a ContentPlaceHolder ID in the master page; otherwise
            // that region's output has nowhere to go.
            AddContentTemplate("Calvanex_ServerManagement_Js",
                new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderScript)));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\n\n"));
            // Same rule for the content region; RenderContent runs only when the master renders
            // this placeholder.
            AddContentTemplate("Calvanex_ServerManagement_Content",
                new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderContent)));
        }

        /// <summary>
        /// The script depends on element IDs written by RenderContent (HostName, Port,
        /// UseProxyServer, HostNameError, PortError, BriefingPort) and on IDs from the
        /// SslFilesUpload partial (UseSsl, the certificate checkboxes, SaveSslSettingsButton), so
        /// renaming a field on either side breaks it. SaveSettings sets the required rules just
        /// before calling valid(), so the check uses the current state. For example, with the proxy
        /// unchecked, HostName is not required, and with an empty HostName, Port is not required.
        /// Any reply other than a success with the proxy checked disables every SSL control, and
        /// that includes a failed save.
        /// </summary>
        private void RenderScript(HtmlTextWriter writer, Control container) {
            writer.Write(
                "\n    <script type=\"text/javascript\">\n\n" +
                "        function InitHostNameRequired(elem) {\n" +
                "            if (elem.checked)\n" +
                "                $('#HostName').rules(\"add\", \"required\");\n" +
                "            else\n" +
                "                $('#HostName').rules(\"remove\", \"required\");\n" +
                "        }\n\n" +
                "        function InitPortRequired(elem) {\n" +
                "            if ($(elem).val() !== '')\n" +
                "                $('#Port').rules(\"add\", \"required\");\n" +
                "            else\n" +
                "                $('#Port').rules(\"remove\", \"required\");\n" +
                "        }\n\n" +
                "        $(function () {\n" +
                "            $('#UseProxyServer').change(function () {\n" +
                "                if (!this.checked) {\n" +
                "                    $(\"#HostNameError span>span\").hide();\n" +
                "                }\n" +
                "            });\n\n" +
                "            $('#HostName').change(function () {\n" +
                "                if ($(this).val() === '')\n" +
                "                    $(\"#PortError span>span\").hide();\n" +
                "            });\n" +
                "        });\n\n" +
                "        function SaveSettings() {\n" +
                "            InitHostNameRequired($('#UseProxyServer')[0]);\n" +
                "            InitPortRequired($('#HostName')[0]);\n\n" +
                "            if (!$(\"#main\").find('form').valid()) {\n" +
                "                $(\"#HostNameError span>span\").show();\n" +
                "                $(\"#PortError span>span\").show();\n" +
                "                return;\n" +
                "            }\n" +
                "            $.post('");
            // The route URL is resolved when the page renders and lands inside the single quotes
            // that open the $.post call.
            writer.Write(Url.Action("SaveSettings", "ProxyServerSettings"));
            writer.Write(
                "', {\n" +
                "                UseProxyServer: $('#UseProxyServer')[0].checked,\n" +
                "                HostName: $('#HostName')[0].value,\n" +
                "                Port: $('#Port')[0].value,\n" +
                "                BriefingPort: $('#BriefingPort')[0].value,\n" +
                "                UseSsl: $('#UseSsl')[0].checked\n" +
                "            }, function (data) {\n" +
                "                if (data.newUrl)\n" +
                "                   location.href = data.newUrl;\n" +
                "                if (data.Success && $('#UseProxyServer')[0].checked) {\n" +
                "                    $(\"#UseSsl\").prop(\"disabled\", false); \n" +
                "                    $(\"#SaveSslSettingsButton\").prop(\"disabled\", false);\n" +
                "                    if ($(\"#UseSsl\")[0].checked) {\n" +
                "                        $(\"#IsCertificateFileExist\").prop(\"disabled\", false);\n" +
                "                        $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", false);\n" +
                "                        $(\"#checkboxForCertFile>input\").prop(\"disabled\", false);\n" +
                "                        $(\"#checkboxForKeyFile>input\").prop(\"disabled\", false);\n" +
                "                    }\n" +
                "                }\n" +
                "                else {\n" +
                "                    $(\"#UseSsl\").prop(\"disabled\", true);\n" +
                "                    $(\"#IsCertificateFileExist\").prop(\"disabled\", true);\n" +
                "                    $(\"#IsPrivateKeyFileExist\").prop(\"disabled\", true);\n" +
                "                    $(\"#checkboxForCertFile>input\").prop(\"disabled\", true);\n" +
                "                    $(\"#checkboxForKeyFile>input\").prop(\"disabled\", true);\n" +
                "                    $(\"#SaveSslSettingsButton\").prop(\"disabled\", true);\n" +
                "                }\n" +
                "            }, 'json');\n" +
                "        };\n" +
                "    </script>\n");
        }

        /// <summary>
        /// Field order in the table is briefing port, use-proxy, host name, then port. Only the
        /// host name and port error containers get IDs, because the script shows and hides the
        /// inner spans in those two.
        /// </summary>
        private void RenderContent(HtmlTextWriter writer, Control container) {
            writer.Write("\n    ");
            // With null action and controller, the form posts back to the current URL, and
            // disposing the form writes the closing tag. The script finds this form through an
            // ancestor with ID main.
            using (Html.BeginForm((string)null, (string)null)) {
                // This turns on client validation for the form, which the script's rules() and
                // valid() calls need in order to have validation attached.
                Html.EnableClientValidation();

                writer.Write("<div class=\"block\">\n\t\t    <table class=\"form-table\">\n" +
                             "                <tr class=\"first\">\n" +
                             "                    <th><h1>");
                // The page heading comes from a localized resource, not a literal.
                writer.Write(Calvanex.ServerManagement.I18N.ServerManagement.ProxyServerTitle);
                writer.Write("</h1></th>\n                    <td></td>\n                </tr>\n" +
                             "                <tr class=\"last\">\n                    <th>");
                writer.Write(Html.LabelFor(m => m.BriefingPort));
                writer.Write("</th>\n                    <td>\n" +
                             "                        <div class=\"calvanex-validation-error\">");
                // BriefingPort's validation container has no ID, so the script never hides or
                // reshows its message.
                writer.Write(Html.ValidationMessageFor(m => m.BriefingPort));
                writer.Write("</div>\n                        ");
                writer.Write(Html.TextBoxFor(m => m.BriefingPort));

                writer.Write("\n                    </td>\n                </tr>\n                <tr>\n\t\t\t        <th>");
                writer.Write(Html.LabelFor(m => m.UseProxyServer));
                writer.Write("</th>\n                    <td class=\"checkbox\">\n                        ");
                writer.Write(Html.CheckBoxFor(m => m.UseProxyServer));

                writer.Write("\n                    </td>\n                </tr>\t\n                <tr>\n                    <th>");
                writer.Write(Html.LabelFor(m => m.HostName));
                writer.Write("</th>\n                    <td>\n" +
                             "                        <div class=\"calvanex-validation-error\" id=\"HostNameError\">");
                writer.Write(Html.ValidationMessageFor(m => m.HostName));
                writer.Write("</div>\n                        ");
                writer.Write(Html.TextBoxFor(m => m.HostName));

                writer.Write("\n                    </td>\n                </tr>\n                <tr class=\"last\">\n                    <th>");
                writer.Write(Html.LabelFor(m => m.Port));
                writer.Write("</th>\n                    <td>\n" +
                             "                        <div class=\"calvanex-validation-error\"  id=\"PortError\">");
                writer.Write(Html.ValidationMessageFor(m => m.Port));
                writer.Write("</div>\n                        ");
                writer.Write(Html.TextBoxFor(m => m.Port));

                writer.Write("\n                    </td>\n                </tr>\n\t\t    </table>\n\t    </div>\n     ");
            }
            // The button is written after the form has closed, and it saves through the onclick
            // handler, which posts with $.post instead of submitting the form.
            writer.Write("<button class=\"calvanex-button last\" type=\"submit\" onclick=\"SaveSettings()\"> ");
            writer.Write(Calvanex.I18N.PlatformShared.Save);
            writer.Write("</button>\n    <div id=\"ssl-form\" style=\"margin-top: 8px;\">\t\n\t    ");
            // The partial receives the same model and renders inside the ssl-form div; the save
            // callback enables or disables its controls.
            Html.RenderPartial("SslFilesUpload", Model);
            writer.Write("</div>\n");
        }
    }
}

#pragma warning restore 1591
