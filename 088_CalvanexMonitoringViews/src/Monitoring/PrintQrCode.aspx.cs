/*
 * Renders a printable QR-code popup for one employee inside the Popup master page. The constructor
 * builds a file dependency list from the master page and this view once per type, and
 * FrameworkInitialize attaches that list to each instance after building the control tree. The
 * tree fills four content placeholders of the master, Js, Head, Css and Body, with render
 * delegates or literal markup. The Body markup carries labels and an inline script that posts the
 * model's EmployeeId to the Monitoring GetQRCode action and fills the page from the JSON reply.
 * The script draws a static QR code and, when the model enables it, a dynamic one.
 */
using Calvanex.UI.Helpers;

namespace Calvanex.Monitoring.Views.Monitoring
{
    /// <summary>
    /// The page is both the view for QrCodePrintViewModel and the HTTP handler for its request, and
    /// it asks for session state.
    /// </summary>
    public class PrintQrCodePage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Monitoring.ViewModels.QrCodePrintViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Guards the one-time setup in the constructor; being static, it is shared by every
        /// instance of the page.
        /// </summary>
        private static bool __initialized;
        private static object __stringResource;
        /// <summary>
        /// Dependency list built once from the master page and this view's path, then attached to
        /// each instance in FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one instance
        /// is seen by all instances.
        /// </summary>
        private static int __autoHandlers;

        public PrintQrCodePage() {
            this.AppRelativeVirtualPath = "~/Views/Monitoring/PrintQrCode.aspx";
            // Only the first instance builds the dependency list; later instances reuse the stored
            // one.
            if ((global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage.__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/Popup.master";
                dependencies[1] = "~/Views/Monitoring/PrintQrCode.aspx";
                global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage.__initialized = true;
            }
        }

        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage.__autoHandlers;
            }
            set {
                global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage.__autoHandlers = value;
            }
        }

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage __ctrl) {
            // The content templates added below are matched by name (Calvanex_Js, Calvanex_Head,
            // Calvanex_Css, Calvanex_Body) to placeholders of this master page.
            this.MasterPageFile = "/Views/Shared/Popup.master";
            this.InitializeCulture();

            global::System.Web.UI.ITemplate template = new global::System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_7);
            base.AddContentTemplate("Calvanex_Js", template);
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // The newlines between the content blocks become literal children of the page itself
            // rather than of any template.
            System.Web.UI.LiteralControl __ctrl1 = new global::System.Web.UI.LiteralControl();
            __parser.AddParsedSubObject(__ctrl1);
            __ctrl1.Text = "\n\n";
            global::System.Web.UI.ITemplate template1 = new global::System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_8);
            base.AddContentTemplate("Calvanex_Head", template1);
            System.Web.UI.LiteralControl __ctrl2 = new global::System.Web.UI.LiteralControl();
            __parser.AddParsedSubObject(__ctrl2);
            __ctrl2.Text = "\n\n";
            global::System.Web.UI.ITemplate template2 = new global::System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_9);
            base.AddContentTemplate("Calvanex_Css", template2);
            System.Web.UI.LiteralControl __ctrl3 = new global::System.Web.UI.LiteralControl();
            __parser.AddParsedSubObject(__ctrl3);
            __ctrl3.Text = "\n\n";
            global::System.Web.UI.ITemplate template3 = new global::System.Web.UI.CompiledTemplateBuilder(@__BuildControl__bctrl_10);
            base.AddContentTemplate("Calvanex_Body", template3);
            System.Web.UI.LiteralControl __ctrl4 = new global::System.Web.UI.LiteralControl();
            __parser.AddParsedSubObject(__ctrl4);
            __ctrl4.Text = "\n";
        }

        private void __Render__bctrl_7(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            // Writes the platform extensions registered under the monitoring js path into the
            // master's Js placeholder.
            this.Platform.RenderExtensions("/calvanex/monitoring/js");
        }

        private void __BuildControl__bctrl_7(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_7));
        }

        private void __Render__bctrl_8(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            // The title is set inside the head template's render delegate, so it is assigned when
            // that placeholder renders.
            this.Page.Title = @"QR-code";
        }

        private void __BuildControl__bctrl_8(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_8));
        }

        private void __BuildControl__bctrl_9(global::System.Web.UI.Control __ctrl) {
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            System.Web.UI.LiteralControl __ctrl1 = new global::System.Web.UI.LiteralControl();
            __parser.AddParsedSubObject(__ctrl1);
            // The print media rule hides the Print button on the printed copy, and separated-line
            // puts 20px above and below each QR block.
            __ctrl1.Text = "\n    <style type=\"text/css\">       \n        .separated-line {\n            margin: 20px 0;\n        }\n\n        body {\n            padding: 20px 10px;\n        }\n        \n        @media print {\n            button {\n                display: none;\n            }\n        }        \n    </style>\n";
        }

        private void __Render__bctrl_10(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // The empty elements with ids employeeFullName, company, appointment, qr-code,
            // dynamic-qr-code and dynamic-qr-code-caption are filled by the script below.
            __output.Write("\n    <h1 id=\"employeeFullName\"></h1>\n    <div>\n        <span>");
            __output.Write(global::Calvanex.I18N.Calvanex.Prepare.CompanyName);
            __output.Write(":</span>\n        <span id=\"company\"></span>\n    </div>\n    <div>\n        <span>");
            __output.Write(global::Calvanex.I18N.Calvanex.Prepare.Appointments);
            __output.Write(":</span>\n        <span id=\"appointment\"></span>\n    </div>\n    <div class=\"separated-line\">\n        <div id=\"qr-code\"></div>\n        <div class=\"qrCodeCaption\">\n            <span>");
            __output.Write(global::Calvanex.I18N.Calvanex.Prepare.StaticQrCaption);
            __output.Write("</span>\n        </div>\n    </div>\n\n    <div class=\"separated-line\">\n        <div id=\"dynamic-qr-code\"></div>\n        <div>\n            <span id=\"dynamic-qr-code-caption\"></span>\n        </div>\n    </div>\n\n    <div class=\"separated-line\">\n        <button onclick=\"window.print()\">");
            __output.Write(global::Calvanex.I18N.Calvanex.Prepare.Print);
            __output.Write("</button>\n    </div>\n\n    <script type=\"text/javascript\">\n        $.post(\'");
            // Builds the POST URL for the GetQRCode action of the Monitoring controller in the
            // Admin area. For EmployeeId 42, the script posts to that action's URL followed by
            // ?employeeId=42.
            __output.Write(this.Url.Action("GetQRCode", new {area = "Admin", controller = "Monitoring"}));
            __output.Write("\' + \'?employeeId=\' + \'");
            __output.Write(this.Model.EmployeeId);
            // An error reply shows the message and returns before any element changes. A company
            // or appointment name that is blank after trim is shown as "-".
            __output.Write("\', function (response) {\n            if (response.error) {\n                $.Calvanex.showError(response.error);\n                return;\n            }\n            var qrCode = $(\'#qr-code\');\n            qrCode.empty();\n            $(\".qrCodeCaption\").show();\n\n            if (response.companyName.trim() === \'\')\n                response.companyName = \'-\';\n            if (response.appointmentName.trim() === \'\')\n                response.appointmentName = \'-\';\n            $(\'#employeeFullName\').text(response.employeeFullName);\n            $(\'#company\').text(response.companyName);\n            $(\'#appointment\').text(response.appointmentName);\n\n            if (response.ThereArentPassedAttempts) {\n                qrCode.append(\"<span>");
            // When the reply reports no passed attempts, this localized message takes the place of
            // the static QR code and the caption is hidden. The text is written inside a
            // double-quoted JavaScript string.
            __output.Write(global::Calvanex.I18N.Calvanex.Prepare.ThereArentPassedAttempts);
            // Otherwise the static code is drawn 220 by 220 pixels, black on white, with error
            // correction level M.
            __output.Write("</span>\");\n                $(\".qrCodeCaption\").hide();\n            }\n            else {\n                new QRCode(qrCode[0], {\n                    text: response.qrCode,\n                    width: 220,\n                    height: 220,\n                    colorDark: \"#000000\",\n                    colorLight: \"#ffffff\",\n                    correctLevel: QRCode.CorrectLevel.M\n                });\n\n            ");
            // This server-side flag decides whether the dynamic QR script is emitted at all.
            // Because the script lands inside the else branch, the dynamic code appears only when
            // the reply does not report missing passed attempts.
            if (this.Model.IsEmpDynamicIdQrEnabled) {
                __output.Write(" \n\n                new QRCode(document.getElementById(\"dynamic-qr-code\"), {\n                    text: response.dynamicQrCode,\n                    width: 220,\n                    height: 220,\n                    colorDark: \"#000000\",\n                    colorLight: \"#ffffff\",\n                    correctLevel: QRCode.CorrectLevel.M\n                });\n                document.getElementById(\"dynamic-qr-code-caption\").innerHTML = \"");
                __output.Write(global::Calvanex.I18N.Calvanex.Prepare.DynamicQrCaption);
                __output.Write("\";\n            ");
            }
            // Closes the else branch, the success callback and the $.post call. The call's last
            // argument asks for the response to be parsed as JSON.
            __output.Write("\n            }\n        }, \'json\');\n    </script>\n");
        }

        private void __BuildControl__bctrl_10(global::System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__bctrl_10));
        }

        /// <summary>
        /// Order matters here: base setup runs first, then the control tree with its master page
        /// and content templates, then the shared file dependencies, and finally request input
        /// validation.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage.__stringResource, 0);
            this.__BuildControlTree(this);
            base.AddWrappedFileDependencies(global::Calvanex.Monitoring.Views.Monitoring.PrintQrCodePage.__fileDependencies);
            // Marks the request's form, query string and cookies for validation, which is applied
            // when those collections are read.
            this.Request.ValidateInput();
        }

        /// <summary>
        /// Returns a fixed constant, so every instance reports the same type hash.
        /// </summary>
        public override int GetTypeHashCode() {
            return 574873449;
        }
    }
}
