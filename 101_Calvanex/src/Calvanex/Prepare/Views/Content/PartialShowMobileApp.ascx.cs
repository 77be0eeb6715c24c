/*
 * Renders the mobile-app panel for one course. It shows QR codes for the testing and teaching
 * modules, a collapsible how-to section, the course code and name, store links, and a script that
 * draws the codes. The model's two QR strings steer the markup: when both are null, a single "no
 * QR code" paragraph replaces the whole QR block; otherwise the container holds one div for each
 * non-null value. The script repeats the same null checks. The course cells, store links and
 * collapse handlers are written in every case.
 */
namespace Calvanex.Prepare.Views.Content
{
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Prepare.ViewModels;
    using Core.Mvc;

    public class PartialShowMobileAppUserControl : CalvanexViewUserControl<ContentShowMobileAppViewModel>
    {
        public PartialShowMobileAppUserControl()
        {
            // Links the class to its .ascx file. The static flag below flips to true once, on the
            // first construction.
            AppRelativeVirtualPath = "~/Views/Content/PartialShowMobileApp.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }
        private static Boolean __initialized;
        private static object __stringResource;
        
        /// <summary>
        /// Stored in a static field and shared by all instances of this control.
        /// </summary>
        [Obsolete]
        protected override int AutoHandlers
        {
            get
            {
                return __autoHandlers;
            }
            set
            {
                __autoHandlers = value;
            }
        }
        private static int __autoHandlers;
        protected global::System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return this.Context.ApplicationInstance;
            }
        }
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Throws InvalidCastException when the current profile is of another type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // Both null takes the short path. With at least one value set, for example only
            // QRcodeCourse, the wrap holds just the testing-module div.
            if (Model.QRcodeTraining == null && Model.QRcodeCourse == null)
            {
                __output.Write("<p>");
                __output.Write(I18N.Calvanex.Prepare.NoQrCode);
                __output.Write("</p>\n");
            }
            else
            {
                __output.Write("<p>");
                __output.Write(I18N.Calvanex.Prepare.MobileAppPreface);
                // The course QR container and its caption are written only when QRcodeCourse is
                // non-null, matching the script below that fills it.
                __output.Write("</p>\n\n<div class=\"qrcode-wrap\">\n    ");
                if (Model.QRcodeCourse != null)
                {
                    __output.Write("<div>\n        <div id=\"qrcode-course-");
                    // CourseId makes the element id unique per course. For example, 42 gives
                    // "qrcode-course-42", and the script below looks up that same string.
                    __output.Write(Model.CourseId);
                    __output.Write("\"></div>\n        <p>");
                    __output.Write(I18N.Calvanex.Prepare.TestingModule);
                    __output.Write("</p>\n    </div>\n    ");
                }
                if (Model.QRcodeTraining != null)
                {
                    __output.Write("<div>\n        <div id=\"qrcode-training-");
                    __output.Write(Model.CourseId);
                    __output.Write("\"></div>\n        <p>");
                    __output.Write(I18N.Calvanex.Prepare.TeachingModule);
                    __output.Write("</p>\n    </div>\n    ");
                }
                __output.Write("</div>\n\n<p>");
                __output.Write(Model.QRcodeAccessText);
                // The info row toggles #mobile-app-info-content through Bootstrap's data-bs-toggle
                // and data-bs-target attributes. aria-expanded starts false to match the initially
                // collapsed state.
                __output.Write("</p>\n\n<div class=\"mobile-app-calvanex-card-divider-horizontal\"></div>\n\n<div class=\"mobile-app-info-row\" data-bs-toggle=\"collapse\" data-bs-target=\"#mobile-app-info-content\" aria-expanded=\"false\" aria-controls=\"mobile-app-info-content\">\n    <div class=\"mobile-app-info-icon\"></div>\n    <div class=\"mobile-app-info-link calvanex-link\">");
                __output.Write(I18N.Calvanex.Prepare.Instruction);
                __output.Write("</div>\n    <div id=\"mobile-app-calvanex-card-icon-arrow\" class=\"calvanex-card-icon calvanex-card-icon-arrow calvanex-card-icon-pointer\"></div>\n</div>\n\n<div class=\"collapse\" id=\"mobile-app-info-content\">\n    <ol type=\"1\" class=\"mobile-app-info-list\">\n        <li>\n            <p>");
                __output.Write(I18N.Calvanex.Prepare.ScanQrCode);
                // The instruction images use root-relative paths, which resolve against the host
                // root rather than through Url.Content.
                __output.Write("</p>\n            <img src=\"/Content/Images/mobile-app-1.svg\" class=\"mobile-app-img qr-scan-instruction\">\n        </li>\n        <li>\n            <p>");
                __output.Write(I18N.Calvanex.Prepare.CourseAccess);
                __output.Write("</p>\n            <img src=\"/Content/Images/mobile-app-2.svg\" class=\"mobile-app-img course-download-instruction\">\n        </li>\n    </ol>\n\n    <div class=\"calvanex-card-divider-horizontal\"></div>\n\n</div>\n\n<div class=\"mobile-app-calvanex-card-divider-horizontal\"></div>\n");
            }

            // From here on the markup no longer depends on the QR values, so the course code and
            // name always appear.
            __output.Write("<div class=\"calvanex-card-cell margin-bottom-15\">\n    <div class=\"calvanex-card-cell-title\">\n        <span>");
            __output.Write(I18N.Calvanex.Prepare.CourseCode);
            __output.Write("</span>\n    </div>\n    <div class=\"calvanex-card-cell-subtitle\">\n        ");
            // HtmlEncode turns characters such as < or & into entities, so they show as text
            // instead of being parsed as markup.
            __output.Write(HttpUtility.HtmlEncode(Model.CourseCode));
            __output.Write("\n    </div>\n</div>\n\n<div class=\"calvanex-card-cell\">\n    <div class=\"calvanex-card-cell-title\">\n        <span>");
            __output.Write(I18N.Calvanex.Prepare.CourseName);
            __output.Write("</span>\n    </div>\n    <div class=\"calvanex-card-cell-subtitle\" style=\"width: 99%\">\n        ");
            __output.Write(HttpUtility.HtmlEncode(Model.CourseFullName));
            __output.Write("\n    </div>\n</div>\n\n<div class=\"calvanex-card-divider-horizontal-footer\"></div>\n\n<p class=\"font-weight-bold mobile-app-call-download-text\">");
            __output.Write(I18N.Calvanex.Prepare.MobileAppCallDownload);
            // The store links carry only CSS classes and no text. The script after them wraps QR
            // drawing in a jQuery ready callback, so the target divs exist before it runs.
            __output.Write("</p>\n\n<div class=\"mobile-store\">\n    <a href=\"https://play.google.com/store/apps/details?id=ru.rendarel.olimpoks&hl=ru\" class=\"play-market\"></a>\n    <a href=\"https://itunes.apple.com/ru/app/%D0%BE%D0%BB%D0%B8%D0%BC%D0%BF%D0%BE%D0%BA%D1%81/id1288846125?mt=8\" class=\"app-store\"></a>\n    <a href=\"https://rustore.ru/catalog/app/ru.rendarel.olimpoks\" class=\"ru-store\"></a>\n</div>\n    \n<script type=\"text/javascript\">\n    $(function () {\n        ");
            if (Model.QRcodeCourse != null)
            {

                __output.Write("\n            new QRCode(document.getElementById(\"qrcode-course-");
                __output.Write(Model.CourseId);
                __output.Write("\"), {\n                text: \"");
                // JavaScriptStringEncode escapes quotes, backslashes and control characters, so
                // the value stays inside the double-quoted text literal.
                __output.Write(HttpUtility.JavaScriptStringEncode(Model.QRcodeCourse));
                // Each code is drawn at 280 by 280 pixels with the high error-correction level.
                // The canvas is then stretched to 100% of its container's width.
                __output.Write("\",\n                width: 280,\n                height: 280,\n                colorDark: \"#0966b9\",\n                colorLight: \"#ffffff\",\n                correctLevel: QRCode.CorrectLevel.H\n            });\n            $(\"#qrcode-course-");
                __output.Write(Model.CourseId);
                // The selector reaches the canvas child of the same id-suffixed div, for example
                // "#qrcode-course-42 > canvas".
                __output.Write(" > canvas\").css(\"width\", \"100%\");\n        ");
            }
            // Same steps as the course code, aimed at the teaching-module div.
            if (Model.QRcodeTraining != null)
            {
                __output.Write("\n            new QRCode(document.getElementById(\"qrcode-training-");
                __output.Write(Model.CourseId);
                __output.Write("\"), {\n                text: \"");
                __output.Write(HttpUtility.JavaScriptStringEncode(Model.QRcodeTraining));
                __output.Write("\",\n                width: 280,\n                height: 280,\n                colorDark: \"#0966b9\",\n                colorLight: \"#ffffff\",\n                correctLevel: QRCode.CorrectLevel.H\n            });\n            $(\"#qrcode-training-");
                __output.Write(Model.CourseId);
                __output.Write(" > canvas\").css(\"width\", \"100%\");\n        ");
            }
            // On expand, the dialog becomes 700px tall unless the device is mobile, and the arrow
            // turns 180 degrees. On collapse, the height returns to 100% on every device and the
            // rotation is cleared. When both QR values are null, #mobile-app-info-content was
            // never written, so these jQuery bindings attach to an empty set and do nothing.
            __output.Write("\n    });\n\n    $('#mobile-app-info-content').on('show.bs.collapse', function () {\n        if (!$.Calvanex.isMobileDevice())\n            $('#course-qr-code-dialog').css(\"height\", \"700px\");\n        $('#mobile-app-calvanex-card-icon-arrow').css(\"transform\", \"rotate(180deg)\");\n    });\n    $('#mobile-app-info-content').on('hide.bs.collapse', function () {\n        $('#course-qr-code-dialog').css(\"height\", \"100%\");\n        $('#mobile-app-calvanex-card-icon-arrow').css(\"transform\", \"\");\n    });\n</script>");
        }
        private void __BuildControlTree(PartialShowMobileAppUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(__RenderTree));
        }
        /// <summary>
        /// Base setup comes first. Installing the render delegate afterwards makes __RenderTree the
        /// sole source of this control's output.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
