/*
 * Renders a variant of the exam-results dialog with no exam-area editing. It has the same action
 * URLs, template partials and show/print row templates as the dialog above. ProtocolInfo is marked
 * with OldTemplate = true. __RenderTree branches only on Model.CanViewResults, which controls the
 * answers table and a dialog class. The one client function, printExamAreasRow, appends to the
 * protocol info table a row that lists the selected exam areas.
 */
namespace Calvanex.Archive.Views.Shared {
    using System;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Calvanex.UI.Helpers;
    
    
    /// <summary>
    /// Typed on AttemptResultViewModel. Model must be non-null, because CanViewResults is read
    /// without a check.
    /// </summary>
    public class AttemptResultsActionTemplate_doT_oldUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Archive.ViewModels.AttemptResultViewModel> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        public AttemptResultsActionTemplate_doT_oldUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/AttemptResultsActionTemplate_doT_old.ascx";
            if ((global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doT_oldUserControl.__initialized == false)) {
                global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doT_oldUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Backed by a static field shared by every instance of this class.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doT_oldUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doT_oldUserControl.__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {

base.Platform.RenderExtensions("/calvanex/archive/js");

@__output.Write("<script type=\"text/javascript\">\r\n    window.Archive.protocolUrl = \'");

@__output.Write(Url.Action("GetProtocol", "Archive"));

@__output.Write("\';\r\n    window.Archive.printUrl = \'");

@__output.Write(Url.Action("Print", "Archive"));

@__output.Write("\';\r\n</script>\r\n\r\n");

  Html.RenderPartial("QuestionInfoActionTemplate"); 

@__output.Write("<div id=\"protocol-dialog\" title=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsExamTitle);

@__output.Write("\" class=\'");

// With CanViewResults false, the class becomes "protocol-dialog-no-answers hide-elements"; with
// true, it is " hide-elements". This dialog has no without-padding class.
@__output.Write(!Model.CanViewResults ? "protocol-dialog-no-answers" : string.Empty);

@__output.Write(" hide-elements\'>\r\n    <div class=\"tabs-navigator\">\r\n        <div class=\"back" +
"-container d-none\">\r\n            <div class=\"back-div icon icon-back icon-back-align\"" +
"></div>\r\n        </div>\r\n        <div class=\"tab-container\">\r\n            <div id=\"main-ta" +
"b\" class=\"tab main-tab\">\r\n                ");

  // Only CanViewResults is copied. KnowledgeControlReasonMonitoring keeps its default value in the
  // model ProtocolInfo receives.
  Html.RenderPartial("ProtocolInfo", new Calvanex.Archive.ViewModels.AttemptResultViewModel { CanViewResults = Model.CanViewResults, OldTemplate = true}); 

  Html.RenderPartial("AnswerResultTemplate"); 
  Html.RenderPartial("AnswerPrepareResultTemplate"); 
  Html.RenderPartial("QuestionTemplate"); 

@__output.Write("<input type=\"hidden\" id=\"attempt-id\" value=\"\">\r\n\r\n                ");

  // In this dialog, only the answers table depends on CanViewResults.
  if (Model.CanViewResults) 
   {

@__output.Write("<div id=\"test-results-table-block\">\r\n                    <h1>");

@__output.Write(Calvanex.I18N.Calvanex.Archive.Answers);

@__output.Write("</h1>\r\n                    <div class=\"block\">\r\n                        ");

 // Initialization is deferred. The script comes from TableInitializationScript("test-results"),
 // which is written after the dialog whether or not the table was.
 Html.Table(new Calvanex.UI.Helpers.TableOptions {
                                OmitTemplates = true,
                                DeferredInitializationScriptRendering = true,
                                Sorting = false,
                                Paging = false,
                                Columns = new [] {
                                    new Calvanex.UI.Helpers.ColumnOptions("Number", Calvanex.I18N.Domain.Attempt.Number),
                                    new Calvanex.UI.Helpers.ColumnOptions("Question", Calvanex.I18N.Domain.Attempt.Question, "40%") { TemplateId = "question-template-result" },
                                    new Calvanex.UI.Helpers.ColumnOptions("Answer", Calvanex.I18N.Domain.Attempt.Answer),
                                    new Calvanex.UI.Helpers.ColumnOptions("Correct", Calvanex.I18N.Domain.Attempt.AnswerCorrect) { TemplateId = "answer-prepare-result" }
                                },
                                Actions = new [] {
                                    new Calvanex.UI.Helpers.TemplateAction("question-info-action")
                                }
                            }, new { Id = "test-results" }); 

@__output.Write("                    </div>\r\n                </div>\r\n                ");

   } 

@__output.Write("            </div>\r\n            <div id=\"photo-results-tab\" class=\"tab not-main-" +
"tab\" style=\"display: none\">\r\n                <div class=\"return-block\" onclick=\"showM" +
"ainTab()\">\r\n                    <div class=\"left-arrow-icon\"></div>\r\n                    " +
"<span> ");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ReturnToExamResults);

@__output.Write("</span>\r\n                </div>\r\n                \r\n                <h1>");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsOfPhotoFixation);

@__output.Write("</h1>\r\n                ");

  Html.RenderPartial("PhotoFixationResults"); 

@__output.Write("</div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

 Html.TableInitializationScript("test-results"); 

// The {{= it.$data.Id() }} placeholders are filled when the doT templates render. For Id 7, the
// results link calls Archive.showResults('7'), and the print link appends "?attemptId=7" to
// printUrl.
@__output.Write("<script type=\"text/html\" id=\"attempt-results-action-doT\">\r\n\t<a href=\"javascript:" +
"Archive.showResults(\'{{= it.$data.Id() }}\')\" class=\"icon icon-stats action\" tit" +
"le=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsExamTitle);

@__output.Write("\"></a>\r\n</script>\r\n\r\n<script type=\"text/html\" id=\"attempt-print-action-doT\">\r" +
"\n    <a data-bind=\"attr: { href: window.Archive.printUrl + \'?attemptId=\' + \'{{= it.$d" +
"ata.Id() }}\' }\" class=\"icon icon-print-small action\" title=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.PrintResultsExamTitle);

// printExamAreasRow first removes the 'last' class from existing rows of the protocol table body,
// then appends a new row marked 'last'. The server-rendered label is written into a single-quoted
// JavaScript string.
@__output.Write("\" target=\"_blank\"></a>\r\n</script>\r\n\r\n<script>\r\n    function printExamAreasRow(ex" +
"amAreaList) {\r\n        var protocolTableBlock = $(\"#protocol-info table tbody\");\r\n\r\n       " +
" protocolTableBlock.find(\'.last\').removeClass(\'last\');\r\n\r\n        protocolTableBlock.ap" +
"pend(\"<tr class=\'last\'><th>\" +\r\n            \' ");

@__output.Write(Html.Label(Calvanex.I18N.Domain.Profile.ExamArea));

// find(".last td") matches only the new row's cell, because 'last' was cleared from earlier rows
// first. Only entries with IsSelected are added, and each is set through .text(). Example:
// [{IsSelected:true,Text:'A'},{IsSelected:false,Text:'B'}] adds one div reading "A".
@__output.Write("\' +\r\n            \"</th><td id=\'exam-areas-block\'></td></tr>\");\r\n\r\n        var exa" +
"mAreasBlock = protocolTableBlock.find(\".last td\");\r\n\r\n        for (var i = 0; i < examAreaList.length;" +
" ++i) {\r\n            var e = examAreaList[i];\r\n\r\n            if (e.IsSelected)\r\n            " +
"    examAreasBlock.append($(\"<div></div>\").text(e.Text)); \r\n        }\r\n    }\r\n</script" +
">");
}
        
        private void @__BuildControlTree(global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doT_oldUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Base initialization comes first; then __RenderTree is installed as the delegate that
        /// produces the output.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doT_oldUserControl.__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
