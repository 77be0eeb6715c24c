/*
 * Renders the attempt protocol panel for an AttemptResultViewModel: optional Word and print links,
 * a photo button, and a details table bound with knockout to the client-side attempt. Three
 * server-side checks shape the output. CanViewResults decides whether the links are written,
 * OldTemplate decides which row carries the last class, and OldTemplate together with
 * KnowledgeControlReasonMonitoring decides whether a knowledge-control-reason dropdown is added.
 * The panel follows the same layout as ProtocolHistoryInfo, but it uses Admin-area Archive
 * actions, also hides error rows for questionnaires, and adds the photo and Snils rows.
 */
#pragma warning disable 1591

namespace Calvanex.Archive.Views.Shared {
    using System;
    
    
    public class ProtocolInfoUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Archive.ViewModels.AttemptResultViewModel> {
        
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

        public ProtocolInfoUserControl() {
            // Ties the instance to its .ascx virtual path, which the control uses when resolving
            // paths relative to itself.
            this.AppRelativeVirtualPath = "~/Views/Shared/ProtocolInfo.ascx";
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
        /// Writes the markup in source order, mixing server-side decisions taken from Model with
        /// knockout bindings left for the browser.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
#line 1 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// The inactive style dims the photo button and resets its cursor; the button's css binding below
// turns the class on when HasPhotoFixation is false.
__output.Write("<style>\r\n    #photo-results-btn.inactive{\r\n        opacity: 0.6;\r\n        cursor: default;\r\n    }\r\n</style>\r\n\r\n<div id=\"protocol-info\">\r\n    ");

#line default
#line hidden
#line 8 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
 // With CanViewResults false, neither the Word link nor the print link is written.
 if (Model.CanViewResults) {

#line default
#line hidden
#line 8 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("<div data-bind=\"visible: !IsProfileAttempt\">\r\n            <div class=\"word-block\" style=\"height: 19px; margin-left: 15px;\">\r\n                <a data-bind=\"attr: { href: \'");

#line default
#line hidden
#line 10 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(this.Url.Action("GetProtocolFile", "Archive", new { area = "Admin" }));

#line default
#line hidden
#line 10 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("?attemptId=\' + $data.Id }\" target=\"_blank\" class=\"right\">\r\n                    <span class=\"word-link\">");

#line default
#line hidden
#line 11 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.PlatformShared.WordLink);

#line default
#line hidden
#line 11 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</span>\r\n                    <div class=\"icon icon-word\"></div>\r\n                </a>\r\n            </div>\r\n            <div class=\"print-block\" style=\"height: 19px;\">\r\n                <a data-bind=\"attr: { href: \'");

#line default
#line hidden
#line 16 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(this.Url.Action("Print", "Archive", new { area = "Admin" }));

#line default
#line hidden
#line 16 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// Unlike the history panel, the print link here carries only attemptId and no locale parameter.
__output.Write("?attemptId=\' + $data.Id }\" target=\"_blank\" class=\"right\">\r\n                    <span class=\"print-link\">");

#line default
#line hidden
#line 17 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.PlatformShared.PrintLink);

#line default
#line hidden
#line 17 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</span>\r\n                    <div class=\"icon icon-print\"></div>\r\n                </a>\r\n            </div>\r\n        </div>\r\n    ");

#line 21 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
}

#line default
#line hidden
#line 21 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// Written outside the CanViewResults check, so the photo button is always present. When
// HasPhotoFixation is false, the expression HasPhotoFixation && showPhotoTab evaluates to false
// instead of the function, and the inactive class is applied. showPhotoTab is the function defined
// by PhotoFixationResults.
__output.Write("    <div class=\"print-block\" style=\"height: 19px;\">\r\n        <a id=\"photo-results-btn\" data-bind=\"click: HasPhotoFixation && showPhotoTab, css: {inactive : !HasPhotoFixation}\" class=\"right\">\r\n            <span class=\"print-link\">");

#line default
#line hidden
#line 23 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Domain.Attempt.SeePhoto);

#line default
#line hidden
#line 23 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</span>\r\n            <div class=\"icon eye-icon\" style=\"float: right; margin-top: 5px;\"></div>\r\n        </a>\r\n    </div>\r\n    <h1 data-bind=\"text: EmployeeFullName\"></h1>\r\n\r\n    <div class=\"block\">\r\n        <table class=\"form-table\">\r\n            <tr class=\"first\">\r\n                <th>");

#line default
#line hidden
#line 30 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Company);

#line default
#line hidden
#line 30 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: Company\"></td>\r\n            </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 34 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Domain.Attempt.Job);

#line default
#line hidden
#line 34 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// Job uses an html binding, so its value is inserted as markup; the ticket row that follows is
// hidden for profile attempts.
__output.Write("</th>\r\n                <td data-bind=\"html: Job\"></td>\r\n            </tr>\r\n                <tr data-bind=\"visible: !IsProfileAttempt\">\r\n                    <th>");

#line default
#line hidden
#line 38 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Domain.Attempt.Ticket);

#line default
#line hidden
#line 38 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                    <td data-bind=\"text: Ticket\"></td>\r\n                </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 42 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Report.Exam);

#line default
#line hidden
#line 42 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: MaterialFullName\"></td>\r\n            </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 46 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.StartTime);

#line default
#line hidden
#line 46 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: StartTime\"></td>\r\n            </tr>\r\n            <tr>\r\n                <th>");

#line default
#line hidden
#line 50 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.FinishTime);

#line default
#line hidden
#line 50 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// This row and the next two are shown only when the attempt is neither a profile attempt nor a
// questionnaire; either flag hides all three.
__output.Write("</th>\r\n                <td data-bind=\"text: FinishTime\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: !IsProfileAttempt && !IsQuestionnaire\">\r\n                <th>");

#line default
#line hidden
#line 54 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Domain.Attempt.MaxErrors);

#line default
#line hidden
#line 54 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: MaxErrorsCount\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: !IsProfileAttempt && !IsQuestionnaire\">\r\n                <th>");

#line default
#line hidden
#line 58 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ErrorsCount);

#line default
#line hidden
#line 58 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: ErrorsCount\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: !IsProfileAttempt && !IsQuestionnaire\">\r\n                <th>");

#line default
#line hidden
#line 62 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.RightAnsewrsPercent);

#line default
#line hidden
#line 62 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// Two Result rows follow, and both render the attempt-passed template. HasNotProctoringStatus
// shows the first and HasProctoringStatus shows the second.
__output.Write("</th>\r\n                <td data-bind=\"text: RightAnsewrsPercent\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasNotProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 66 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Result);

#line default
#line hidden
#line 66 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"template: { name: \'attempt-passed\', data: $data }\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 70 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Result);

#line default
#line hidden
#line 70 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"template: { name: \'attempt-passed\', data: $data }\"></td>\r\n            </tr>\r\n\r\n            <tr data-bind=\"visible: HasProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 75 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ProctoringStatus);

#line default
#line hidden
#line 75 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// Both status cells are written, and ProctoringStatus decides on the client which one shows: true
// shows the green dot and false the red dot.
__output.Write("</th>\r\n                <td data-bind=\"visible: ProctoringStatus\"><a class=\"dot green-dot\" title=\"");

#line default
#line hidden
#line 76 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ApprovedByProctoring);

#line default
#line hidden
#line 76 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("\"></a></td>\r\n                <td data-bind=\"visible: !ProctoringStatus\"><a class=\"dot red-dot\" title=\"");

#line default
#line hidden
#line 77 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.NotApprovedByProctoring);

#line default
#line hidden
#line 77 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("\"></a></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 80 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ProctoringScore);

#line default
#line hidden
#line 80 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: ProctoringScore\"></td>\r\n            </tr>\r\n            <tr data-bind=\"visible: HasProctoringStatus\">\r\n                <th>");

#line default
#line hidden
#line 84 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ProctoringReportLink);

#line default
#line hidden
#line 84 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// The report link takes its href from ProctoringReportLink and opens in a new tab.
__output.Write("</th>\r\n                <td>\r\n                    <a data-bind=\"attr: { href: ProctoringReportLink}\" href=\"#\" target=\"_blank\">\r\n                        <div class=\"icon icon-about\" style=\"display: table-cell;\"></div>\r\n                        <span style=\"margin-left: 5px;\">");

#line default
#line hidden
#line 87 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.OpenProctoringResult);

#line default
#line hidden
#line 87 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</span>\r\n                    </a>\r\n                </td>\r\n            </tr>\r\n            <tr class=\'");

#line default
#line hidden
#line 91 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// The Snils row gets class last only when OldTemplate is true. When OldTemplate is false the class
// is empty, and the reason row below may take last instead.
__output.Write(Model.OldTemplate ? "last" : String.Empty);

#line default
#line hidden
#line 91 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("\'>\r\n                <th>");

#line default
#line hidden
#line 92 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Snils);

#line default
#line hidden
#line 92 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td data-bind=\"text: Snils\"></td>\r\n            </tr>\r\n            ");

#line 94 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
 // The reason row is added only for the new template with monitoring on. Tracing the cases:
 // OldTemplate true gives Snils as the last row. OldTemplate false with monitoring on gives the
 // reason row as last. OldTemplate false with monitoring off leaves neither row marked last.
 if (!Model.OldTemplate && Model.KnowledgeControlReasonMonitoring) { 

#line default
#line hidden
#line 94 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("            <tr class=\"last\">\r\n                <th>");

#line default
#line hidden
#line 95 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.KnowledgeControlReason);

#line default
#line hidden
#line 95 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("</th>\r\n                <td>\r\n                    ");

#line 97 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// Builds the dropdown from m => m.KnowledgeControlReason, passing id control-reason and a knockout
// value binding. The selection on the page is therefore tied to the client-side
// KnowledgeControlReason.
__output.Write(Calvanex.Core.Mvc.HtmlExtensions.DropDownListFor((System.Web.Mvc.HtmlHelper<global::Calvanex.Archive.ViewModels.AttemptResultViewModel>)(this.Html), m => m.KnowledgeControlReason, new System.Collections.Generic.Dictionary<string, object> { { "id", "control-reason" }, { "data-bind", "value: KnowledgeControlReason" } }));

#line default
#line hidden
#line 97 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
__output.Write("\r\n                </td>\r\n            </tr>\r\n            ");

#line 99 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
}

#line default
#line hidden
#line 99 "PLATFORM/TestingPlatform.Archive.Views/Shared/ProtocolInfo.ascx"
// Closes the table, the block and the protocol-info container.
__output.Write("</table>\r\n    </div>\r\n</div>\r\n");

#line default
#line hidden
        }
        
        private void __BuildControlTree(ProtocolInfoUserControl __ctrl) {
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
