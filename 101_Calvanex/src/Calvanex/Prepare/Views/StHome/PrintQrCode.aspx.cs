/*
 * Builds a popup page that shows an employee's name, company, appointment and QR codes, with the
 * values filled in by the browser rather than on the server. FrameworkInitialize picks the popup
 * master page and attaches four content sections: script includes, page title, print styles and
 * body. The body writes empty placeholders plus a script that posts to the GetQRCode action, fills
 * the text fields from the JSON reply and draws a 220-pixel QR code. The dynamic QR code script is
 * emitted only when the model enables it, so that choice is fixed when the page renders.
 */
using System;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Core.Mvc;
using Calvanex.UI;
using Calvanex.UI.Helpers;
using Calvanex.Prepare.ViewModels;

using Calvanex.I18N;

namespace Calvanex.Prepare.Views.StHome
{
    public class PrintQrCodePage : CalvanexViewPage<QrCodePrintViewModel>, IRequiresSessionState
    {
        public PrintQrCodePage()
        {
            AppRelativeVirtualPath = "~/Views/StHome/PrintQrCode.aspx";
        }

        /// <summary>
        /// Order matters: base setup first, then the master page and content templates are
        /// registered while MasterPageFile can still be assigned (it must be set before PreInit
        /// ends), then request validation is switched on so later reads of request collections are
        /// checked.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
            Request.ValidateInput();
        }

        /// <summary>
        /// Each content name must match a placeholder in Popup.master; three sections render
        /// through delegates, while the CSS section instead adds a literal child control.
        /// </summary>
        private void BuildControlTree()
        {
            MasterPageFile = "/Views/Shared/Popup.master";
            InitializeCulture();
            AddContentTemplate("Calvanex_Js", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderJs)));
            AddContentTemplate("Calvanex_Head", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderHead)));
            AddContentTemplate("Calvanex_Css", new CompiledTemplateBuilder(BuildCss));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(container => container.SetRenderMethodDelegate(RenderBody)));
        }

        private void RenderJs(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/prepare/js");
        }

        private void RenderHead(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Page.Title = "QR-code";
        }

        private void BuildCss(Control container)
        {
            // The print media rule hides every button, so the Print button itself is left off the
            // printed sheet.
            container.Controls.Add(new LiteralControl(
                "\n    <style type=\"text/css\">       \n" +
                "        .separated-line {\n            margin: 20px 0;\n        }\n\n" +
                "        body {\n            padding: 20px 10px;\n        }\n        \n" +
                "        @media print {\n            button {\n                display: none;\n            }\n        }        \n" +
                "    </style>\n"));
        }

        private void RenderBody(HtmlTextWriter output, Control container)
        {
            // These elements start empty and the script below finds them by id, so renaming an id
            // here needs the same change in the script.
            output.Write("\n    <h1 id=\"employeeFullName\"></h1>\n    <div>\n        <span>");
            output.Write(Calvanex.I18N.Calvanex.Prepare.CompanyName);
            output.Write(":</span>\n        <span id=\"company\"></span>\n    </div>\n    <div>\n        <span>");
            output.Write(Calvanex.I18N.Calvanex.Prepare.Appointments);
            output.Write(":</span>\n        <span id=\"appointment\"></span>\n    </div>\n" +
                "    <div class=\"separated-line\">\n        <div id=\"qr-code\"></div>\n        <div class=\"qrCodeCaption\">\n            <span>");
            output.Write(Calvanex.I18N.Calvanex.Prepare.StaticQrCaption);
            output.Write("</span>\n        </div>\n    </div>\n\n" +
                "    <div class=\"separated-line\">\n        <div id=\"dynamic-qr-code\"></div>\n        <div>\n            <span id=\"dynamic-qr-code-caption\"></span>\n        </div>\n    </div>\n\n" +
                "    <div class=\"separated-line\">\n        <button onclick=\"window.print()\">");
            output.Write(Calvanex.I18N.Calvanex.Prepare.Print);
            output.Write("</button>\n    </div>\n\n    <script type=\"text/javascript\">\n        $.post('");
            // Url.Action resolves the route for StHome.GetQRCode in the Prepare area and the
            // result is placed inside a JavaScript string; the 'json' argument at the end makes
            // the reply arrive parsed.
            output.Write(Url.Action("GetQRCode", new { area = "Prepare", controller = "StHome" }));
            // An error reply is shown and ends the handler, leaving every placeholder empty.
            // Company and appointment names that trim to nothing are shown as '-', so '  ' becomes
            // '-'. The caption is shown first and hidden again only when there are no passed
            // attempts, in which case a localized message takes the code's place.
            output.Write("', function (response) {\n" +
                "            if (response.error) {\n                $.Calvanex.showError(response.error);\n                return;\n            }\n" +
                "            var qrCode = $('#qr-code');\n            qrCode.empty();\n            $(\".qrCodeCaption\").show();\n\n" +
                "            if (response.companyName.trim() === '')\n                response.companyName = '-';\n" +
                "            if (response.appointmentName.trim() === '')\n                response.appointmentName = '-';\n" +
                "            $('#employeeFullName').text(response.employeeFullName);\n" +
                "            $('#company').text(response.companyName);\n" +
                "            $('#appointment').text(response.appointmentName);\n\n" +
                "            if (response.ThereArentPassedAttempts) {\n                qrCode.append(\"<span>");
            output.Write(Calvanex.I18N.Calvanex.Prepare.ThereArentPassedAttempts);
            // Both codes use error correction level M with black on white at 220 by 220 pixels.
            output.Write("</span>\");\n                $(\".qrCodeCaption\").hide();\n            }\n            else {\n" +
                "                new QRCode(qrCode[0], {\n                    text: response.qrCode,\n                    width: 220,\n                    height: 220,\n" +
                "                    colorDark: \"#000000\",\n                    colorLight: \"#ffffff\",\n                    correctLevel: QRCode.CorrectLevel.M\n                });\n\n            ");
            // This server-side test decides whether the dynamic code script exists at all; because
            // it sits inside the JavaScript else branch, the dynamic code is drawn only when
            // passed attempts exist and the flag is on.
            if (Model.IsEmpDynamicIdQrEnabled)
            {
                output.Write(" \n\n                new QRCode(document.getElementById(\"dynamic-qr-code\"), {\n                    text: response.dynamicQrCode,\n" +
                    "                    width: 220,\n                    height: 220,\n                    colorDark: \"#000000\",\n                    colorLight: \"#ffffff\",\n" +
                    "                    correctLevel: QRCode.CorrectLevel.M\n                });\n" +
                    "                document.getElementById(\"dynamic-qr-code-caption\").innerHTML = \"");
                output.Write(Calvanex.I18N.Calvanex.Prepare.DynamicQrCaption);
                output.Write("\";\n            ");
            }
            // Closes the else branch opened for the static code, then the $.post callback.
            output.Write("\n            }\n        }, 'json');\n    </script>\n");
        }
    }
}
