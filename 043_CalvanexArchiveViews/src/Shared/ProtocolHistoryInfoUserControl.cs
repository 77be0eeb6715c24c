/*
 * Renders the attempt summary that the history dialog embeds. The header shows Word and print
 * links, and the table below shows employee, exam, timing, error and proctoring details. Only
 * CanViewResults is decided on the server, and it controls whether the two links are written at
 * all. Every other value and row visibility comes from knockout bindings against the client-side
 * attempt object: for example IsProfileAttempt hides the ticket and error rows, and
 * HasProctoringStatus chooses between two sets of result rows. Output comes from __RenderTree,
 * which FrameworkInitialize installs as the render delegate through __BuildControlTree.
 */
#pragma warning disable 1591

namespace Calvanex.Archive.Views.Shared {
    
    public class ProtocolHistoryInfoUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Archive.ViewModels.AttemptResultViewModel> {
        
        /// <summary>
        /// Static flag that the first constructed instance sets to true; later constructors leave
        /// it unchanged.
        /// </summary>
        private static bool __initialized;
        
        private static object __stringResource;

        /// <summary>
        /// Static backing store for AutoHandlers; a value set on one instance is visible to all.
        /// </summary>
        private static int __autoHandlers;

        public ProtocolHistoryInfoUserControl() {
            // Ties the instance to its .ascx virtual path, which the control uses when resolving
            // paths relative to itself.
            this.AppRelativeVirtualPath = "~/Views/Shared/ProtocolHistoryInfo.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                // Needs a live HTTP context, since it reads Context.ApplicationInstance.
                return this.Context.ApplicationInstance;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast: a profile object of another type throws InvalidCastException.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Writes the markup in source order. The Url.Action results are evaluated on the server,
        /// while expressions such as $data.Id stay in the output as text for knockout to evaluate
        /// in the browser.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
#line 1 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("<div id=\"protocol-info\">\r\n    ");

#line default
#line hidden
#line 3 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// With CanViewResults false, neither the Word link nor the print link reaches the page.
if (Model.CanViewResults) {

#line default
#line hidden
#line 3 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// The link wrapper is hidden on the client for profile attempts, even when the server wrote it.
__output.Write("<div data-bind=\"visible: !IsProfileAttempt\">\r\n            <div class=\"word-block\" style=\"height: 19px; margin-left: 15px;\">\r\n                <a data-bind=\"attr: { href: \'");

#line default
#line hidden
#line 5 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// The server URL is written inside a quoted JavaScript expression, and the query string is
// appended to it in the browser.
__output.Write(this.Url.Action("GetHistoryProtocolFile", "StHome"));

#line default
#line hidden
#line 5 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// The link is built by appending ?attemptId= and the attempt's Id. For example, with
// /StHome/GetHistoryProtocolFile and Id 42 the result is
// /StHome/GetHistoryProtocolFile?attemptId=42, so the resolved URL must not already carry a query
// string.
__output.Write("?attemptId=\' + $data.Id }\" target=\"_blank\" class=\"right\">\r\n                    <span class=\"word-link\">");

#line default
#line hidden
#line 6 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.PlatformShared.WordLink);

#line default
#line hidden
#line 6 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</span>\r\n                    <div class=\"icon icon-word\"></div>\r\n                </a>\r\n            </div>\r\n            <div class=\"print-block\" style=\"height: 19px;\">\r\n                <a data-bind=\"attr: { href: \'");

#line default
#line hidden
#line 11 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(this.Url.Action("Print", "Archive", new { area = "Admin" }));

#line default
#line hidden
#line 11 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// Also appends &locale= and the attempt's UILocale. For example, Id 42 with locale en gives
// ...?attemptId=42&locale=en on the Admin-area Print action.
__output.Write("?attemptId=\' + $data.Id + \'&locale=\' + $data.UILocale }\" target=\"_blank\" class=\"right\">\r\n                    <span class=\"print-link\">");

#line default
#line hidden
#line 12 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.PlatformShared.PrintLink);

#line default
#line hidden
#line 12 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</span>\r\n                    <div class=\"icon icon-print\"></div>\r\n                </a>\r\n            </div>\r\n        </div>\r\n    ");

#line 16 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
}

#line default
#line hidden
#line 16 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// EmployeeFullName fills the heading through a text binding, and each following row pairs a
// localized label with a bound field.
__output.Write("<h1 data-bind=\"text: EmployeeFullName\"></h1>\r\n    <div class=\"block\">\r\n        <table class=\"form-table\">\r\n            <tr class=\"first\">\r\n                <th>");

#line default
#line hidden
#line 20 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Company);

#line default
#line hidden
#line 20 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: Company\"></td>\r\n            </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 24 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Domain.Attempt.Job);

#line default
#line hidden
#line 24 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// Job uses an html binding, so its value is inserted as markup rather than as text; the ticket row
// that follows is hidden for profile attempts.
__output.Write("</th>\r\n                <td data-bind=\"html: Job\"></td>\r\n            </tr>\r\n                <tr data-bind=\"visible: !IsProfileAttempt\">\r\n                    <th>");

#line default
#line hidden
#line 28 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Domain.Attempt.Ticket);

#line default
#line hidden
#line 28 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                    <td data-bind=\"text: Ticket\"></td>\r\n                </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 32 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Report.Exam);

#line default
#line hidden
#line 32 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: MaterialFullName\"></td>\r\n            </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 36 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.StartTime);

#line default
#line hidden
#line 36 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: StartTime\"></td>\r\n            </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 40 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.FinishTime);

#line default
#line hidden
#line 40 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// This row and the next two (max errors, error count, right-answer percentage) are all hidden when
// IsProfileAttempt is true.
__output.Write("</th>\r\n                <td data-bind=\"text: FinishTime\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: !IsProfileAttempt\">\r\n                <th>");

#line default
#line hidden
#line 44 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Domain.Attempt.MaxErrors);

#line default
#line hidden
#line 44 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: MaxErrorsCount\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: !IsProfileAttempt\">\r\n                <th>");

#line default
#line hidden
#line 48 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ErrorsCount);

#line default
#line hidden
#line 48 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: ErrorsCount\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: !IsProfileAttempt\">\r\n                <th>");

#line default
#line hidden
#line 52 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.RightAnsewrsPercent);

#line default
#line hidden
#line 52 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// Two Result rows follow, and both render the attempt-passed template. The first is shown when
// HasNotProctoringStatus is true and the second when HasProctoringStatus is true, so the bound
// object must set these two flags for the row to appear.
__output.Write("</th>\r\n                <td data-bind=\"text: RightAnsewrsPercent\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasNotProctoringStatus\" class=\"last\">\r\n                <th>");

#line default
#line hidden
#line 56 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Result);

#line default
#line hidden
#line 56 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"template: { name: \'attempt-passed\', data: $data }\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 60 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Result);

#line default
#line hidden
#line 60 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// The proctoring rows from here to the end are shown only when HasProctoringStatus is true.
__output.Write("</th>\r\n                <td data-bind=\"template: { name: \'attempt-passed\', data: $data }\"></td>\r\n            </tr>\r\n\r\n            <tr data-bind=\"visible: HasProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 65 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ProctoringStatus);

#line default
#line hidden
#line 65 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// Both status cells are written, and ProctoringStatus decides on the client which one is visible:
// the green dot when it is true and the red dot when it is false, each with a localized tooltip.
__output.Write("</th>\r\n                <td data-bind=\"visible: ProctoringStatus\"><a class=\"dot green-dot\" title=\"");

#line default
#line hidden
#line 66 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ApprovedByProctoring);

#line default
#line hidden
#line 66 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("\"></a></td>\r\n                <td data-bind=\"visible: !ProctoringStatus\"><a class=\"dot red-dot\" title=\"");

#line default
#line hidden
#line 67 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.NotApprovedByProctoring);

#line default
#line hidden
#line 67 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("\"></a></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 70 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ProctoringScore);

#line default
#line hidden
#line 70 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// ProctoringScore is shown as text, and the last row links out to ProctoringReportLink in a new
// tab. Its static href of # remains only if that binding does not apply.
__output.Write("</th>\r\n                <td data-bind=\"text: ProctoringScore\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasProctoringStatus\" class=\"last\">\r\n                <th>");

#line default
#line hidden
#line 74 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ProctoringReportLink);

#line default
#line hidden
#line 74 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write("</th>\r\n                <td>\r\n                    <a data-bind=\"attr: { href: ProctoringReportLink}\" href=\"#\" target=\"_blank\">\r\n                        <div class=\"icon icon-about\" style=\"display: table-cell;\"></div>\r\n                        <span style=\"margin-left: 5px;\">");

#line default
#line hidden
#line 77 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.OpenProctoringResult);

#line default
#line hidden
#line 77 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolHistoryInfo.ascx"
// Closes the table, the block and the protocol-info container opened at the start.
__output.Write("</span>\r\n                    </a>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n</div>");

#line default
#line hidden
        }
        
        private void __BuildControlTree(ProtocolHistoryInfoUserControl __ctrl) {
            // With this delegate installed, rendering the control calls __RenderTree.
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        protected override void FrameworkInitialize() {
            // Base initialization runs first, then the string-resource pointer is set, then the
            // render delegate is installed.
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
