/*
 * Renders the exam-results dialog for one attempt from an AttemptResultViewModel. The dialog holds
 * protocol info, an editable exam-area list with registry numbers, an answers table, a tab for
 * choosing exam areas, and a photo-fixation tab. It also emits row templates for showing and
 * printing results. __RenderTree branches only on Model.CanViewResults. The client script shares
 * state through window.Archive (protocolUrl, printUrl, forceReloadTable), the hidden #attempt-id
 * input, and the #exam-areas and #exam-areas-view lists. setAreasTreeItems loads all areas once
 * and fills the selected view. The Save button posts getData() to EditExamResults.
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
    using Calvanex.UI.LearningCenter.Helpers;
    
    
    /// <summary>
    /// Typed on AttemptResultViewModel. Model must be non-null, because CanViewResults and
    /// KnowledgeControlReasonMonitoring are read without checks.
    /// </summary>
    public class AttemptResultsActionTemplate_doTUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Archive.ViewModels.AttemptResultViewModel> {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        public AttemptResultsActionTemplate_doTUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/AttemptResultsActionTemplate_doT.ascx";
            if ((global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doTUserControl.__initialized == false)) {
                global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doTUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Backed by a static field, so the value is shared across all instances of this control.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doTUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doTUserControl.__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException when Context.Profile is not a DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {

base.Platform.RenderExtensions("/calvanex/archive/js");

// Publishes two action URLs on window.Archive. The print row template later builds its link from
// printUrl.
@__output.Write("<script type=\"text/javascript\">\r\n    window.Archive.protocolUrl = \'");

@__output.Write(Url.Action("GetProtocol", "Archive"));

@__output.Write("\';\r\n    window.Archive.printUrl = \'");

@__output.Write(Url.Action("Print", "Archive"));

@__output.Write("\';\r\n</script>\r\n\r\n");

  Html.RenderPartial("QuestionInfoActionTemplate"); 

@__output.Write("<div id=\"protocol-dialog\" title=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsExamTitle);

@__output.Write("\" class=\'");

// Chooses the dialog class from the model. If CanViewResults is false, the class is
// "protocol-dialog-no-answers hide-elements without-padding"; if true, it is " hide-elements
// without-padding", with a leading space.
@__output.Write(!Model.CanViewResults ? "protocol-dialog-no-answers" : string.Empty);

@__output.Write(" hide-elements without-padding\'>\r\n    <div class=\"tabs-navigator\">\r\n        <div class=\"back" +
"-container d-none\">\r\n            <div class=\"back-div icon icon-back icon-back-align\"" +
"></div>\r\n        </div>\r\n        <div class=\"tab-container\">\r\n            <div id=\"main-ta" +
"b\" class=\"tab main-tab\">\r\n                <div>\r\n                ");

  // ProtocolInfo gets a new model that copies CanViewResults and KnowledgeControlReasonMonitoring,
  // with OldTemplate set to false.
  Html.RenderPartial("ProtocolInfo", new Calvanex.Archive.ViewModels.AttemptResultViewModel { CanViewResults = Model.CanViewResults, OldTemplate = false, KnowledgeControlReasonMonitoring = Model.KnowledgeControlReasonMonitoring}); 

  Html.RenderPartial("AnswerResultTemplate"); 
  Html.RenderPartial("AnswerPrepareResultTemplate"); 
  Html.RenderPartial("QuestionTemplate"); 

// The hidden input is rendered empty, and getData reads attemptId from it. Save sends an empty
// attemptId unless client code fills this input first.
@__output.Write("<input type=\"hidden\" id=\"attempt-id\" value=\"\">\r\n\r\n                ");

  // The read-only area view, the Save button and the answers table exist only when results can be
  // viewed. Otherwise #exam-area-save is absent, and the Save click handler below binds to an
  // empty jQuery set.
  if (Model.CanViewResults) 
   {

@__output.Write("<h1>");

@__output.Write(Calvanex.I18N.Calvanex.Report.ExamAreas);

@__output.Write("</h1>\r\n                    <span id=\"registry-number-title\">");

@__output.Write(Calvanex.I18N.Calvanex.Report.RegistryNumberTitle2);

@__output.Write("</span>\r\n                     ");

 // Read-only list of the attempt's exam areas, with each area's registry number shown as its
 // value. getData reads its selected items, and setAreasTreeItems replaces its items. Locale is
 // the current UI culture name, such as "en-US".
 Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
        Id = "exam-areas-view",
        ButtonLinkId = "exam-areas-btn",
        ButtonLinkTitle = Calvanex.I18N.Calvanex.Report.ExamAreasSelect,
        ViewOnly = true,
        ShowValues = true,
        Locale = System.Globalization.CultureInfo.CurrentUICulture.Name,
        Height = 300
    }); 

@__output.Write("                    <button id=\"exam-area-save\" style=\"margin: 5px 0 10px 0;\">\r\n       " +
"                 ");

@__output.Write(Calvanex.I18N.PlatformShared.Save);

@__output.Write("\r\n                    </button>\r\n                    <div id=\"test-results-table-bl" +
"ock\">\r\n                        <h1>");

@__output.Write(Calvanex.I18N.Calvanex.Archive.Answers);

@__output.Write("</h1>\r\n                        <div class=\"block\">\r\n                            ");

// The initialization script is deferred here and emitted later by
// TableInitializationScript("test-results"). The Question column takes 40% width and uses the
// "question-template-result" template; the Correct column uses "answer-prepare-result".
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

@__output.Write("                        </div>\r\n                    </div>\r\n                ");

   } 

@__output.Write("                </div>\r\n            </div>\r\n            <div id=\"exam-areas-tre" +
"e-tab\" class=\"tab not-main-tab\" style=\"display: none\">\r\n                <div class=\"tab-" +
"view\">\r\n                    <div class=\"tab-content\">\r\n                        <h1>");

@__output.Write(Calvanex.I18N.Calvanex.Report.ExamAreasSelect);

@__output.Write("</h1>\r\n                        ");

 // Checkbox list shown in the hidden area-selection tab. setAreasTreeItems fills it once with
 // every area from GetAllExamAreas.
 Html.VirtualScrolling(new Calvanex.UI.LearningCenter.Helpers.ScrollingOptions {
        Id = "exam-areas",
        Search = false,
        Checkboxes = true,
        Height = 650,
        FixedHeight = false,
        Locale = System.Globalization.CultureInfo.CurrentUICulture.Name,
    }); 

@__output.Write("</div>\r\n                    <div class=\"tab-footer\">\r\n                        <div" +
" class=\"tab-buttons\">\r\n                            <button type=\"button\" class=\"calvanex-bu" +
"tton confirm-button\" role=\"button\" aria-disabled=\"false\">\r\n                              " +
"  <span class=\"calvanex-button-text\">");

@__output.Write(Calvanex.I18N.Calvanex.Shared.ChooseBtn);

@__output.Write("</span>\r\n                            </button>\r\n                            <but" +
"ton type=\"button\" class=\"calvanex-button cancel-button\" role=\"button\" aria-disabled=\"fa" +
"lse\">\r\n                                <span class=\"calvanex-button-text\">");

@__output.Write(Calvanex.I18N.Calvanex.Shared.CancelBtn);

@__output.Write("</span>\r\n                            </button>\r\n                        </div>\r\n       " +
"             </div>\r\n                </div>\r\n            </div>\r\n            <div id" +
"=\"photo-results-tab\" class=\"tab not-main-tab\" style=\"display: none\">\r\n                " +
"<div class=\"return-block\" onclick=\"showMainTab()\">\r\n                    <div class=\"left" +
"-arrow-icon\"></div>\r\n                    <span> ");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ReturnToExamResults);

@__output.Write("</span>\r\n                </div>\r\n                \r\n                <h1>");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsOfPhotoFixation);

@__output.Write("</h1>\r\n                ");

  Html.RenderPartial("PhotoFixationResults"); 

@__output.Write("</div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");

 // Emitted outside the CanViewResults branch, so the init script for "test-results" is written
 // even when the table itself was not.
 Html.TableInitializationScript("test-results"); 

// A doT template: {{= it.$data.Id() }} is replaced when the template renders. With Id 42, the href
// becomes javascript:Archive.showResults('42').
@__output.Write("<script type=\"text/html\" id=\"attempt-results-action-doT\">\r\n\t<a href=\"javascript:" +
"Archive.showResults(\'{{= it.$data.Id() }}\')\" class=\"icon icon-stats action\" tit" +
"le=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsExamTitle);

// The print href is plain string concatenation. If printUrl were "/Archive/Print" and Id were 42,
// the link would be "/Archive/Print?attemptId=42", opened in a new tab.
@__output.Write("\"></a>\r\n</script>\r\n\r\n<script type=\"text/html\" id=\"attempt-print-action-doT\">\r" +
"\n    <a data-bind=\"attr: { href: window.Archive.printUrl + \'?attemptId=\' + \'{{= it.$d" +
"ata.Id() }}\' }\" class=\"icon icon-print-small action\" title=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.PrintResultsExamTitle);

// getData pairs each selected area id with its value, in the same order. Example: selected
// [{id:'A',value:''},{id:'B',value:'12'}] gives examAreas '["A","B"]' and registryNumbers
// '["","12"]'. If every value is empty, registryNumbers is sent as "" instead of a JSON array.
@__output.Write("\" target=\"_blank\"></a>\r\n</script>\r\n\r\n<script>\r\n    var getData = function () {\r\n        " +
"var attemptId = $(\'#attempt-id\').val();\r\n        var selected = $(\"#exam-areas-view\")[0" +
"].selected;\r\n        var knowledgeControlReason = $(\'#control-reason\').val();\r\n        " +
"var examAreas = [], registryNumbers = [];\r\n        var allRegistryNumbersEmpty = true;" +
"\r\n\r\n        for (let i = 0; i < selected.length; i++) {\r\n            examAreas.push(sele" +
"cted[i].id);\r\n            registryNumbers.push(selected[i].value);\r\n\r\n            if (al" +
"lRegistryNumbersEmpty && selected[i].value !== \'\')\r\n                allRegistryNumbersEmp" +
"ty = false;\r\n        }        \r\n\r\n        return {\r\n            attemptId: attemptId,\r\n       " +
"     examAreas: JSON.stringify(examAreas),\r\n            registryNumbers: allRegistryNumbe" +
"rsEmpty ? \"\" : JSON.stringify(registryNumbers),\r\n            knowledgeControlReason: known" +
"ledgeControlReason\r\n        }\r\n    };\r\n\r\n    var AllExamAreasInited = false;\r\n    function" +
" setAreasTreeItems(examAreas, registryNumbers) {\r\n        if (!AllExamAreasInited) {\r\n        " +
"    $.post(\'");

// The full area list is requested only while AllExamAreasInited is false. The flag is set in the
// success callback, so refetching stops only after the first response arrives.
@__output.Write(Url.Action("GetAllExamAreas", "Archive"));

// mapExamAreasToScrollingItems builds flat level-0 items. id is the area Code, name is "Code.
// Name", and value is the registry number at the same index, or '' if none. Example: Code '3',
// Name 'X', number '77' gives name "3. X" and value "77". Null or undefined examAreas yields [].
// The view items are assigned after a 10 ms timeout, as selected entries.
@__output.Write("\', function (json) {\r\n                if (json.length > 0)\r\n                    $(\"" +
"#exam-areas\")[0].items = mapExamAreasToScrollingItems(json, null, false);\r\n                " +
"else\r\n                    $(\"#exam-areas\")[0].items = [];\r\n\r\n                AllExamAreasIn" +
"ited = true;\r\n            });       \r\n        }\r\n\r\n        setTimeout(function () {\r\n      " +
"      var items = mapExamAreasToScrollingItems(examAreas, registryNumbers, true);\r\n         " +
"   $(\"#exam-areas-view\")[0].items = items; \r\n        }, 10);\r\n    }\r\n\r\n    function ma" +
"pExamAreasToScrollingItems(examAreas, registryNumbers, setSelected) {\r\n        if (examAr" +
"eas === undefined || examAreas === null) {\r\n            return [];\r\n        }\r\n\r\n        if " +
"(registryNumbers === undefined || registryNumbers === null) {\r\n            registryNumber" +
"s = [];\r\n        }\r\n\r\n        var items = [];\r\n        for (var i = 0; i < examAreas.length;" +
" i++) {\r\n            var item = {\r\n                \'id\': examAreas[i].Code,\r\n              " +
"  \'name\': examAreas[i].Code + \'. \' + examAreas[i].Name,\r\n                \'children\': []" +
",\r\n                \'level\': 0,\r\n                \'height\': 40,\r\n                \'selec" +
"ted\': setSelected,\r\n                \'expanded\': true,\r\n                \"enabled\": true,\r" +
"\n                \"visible\": true,\r\n                \"value\": registryNumbers[i] != undef" +
"ined ? registryNumbers[i] : \'\'\r\n            }\r\n            items.push(item);\r\n        }\r\n      " +
"  return items;\r\n    }\r\n\r\n    $(function () {\r\n        $(\'#protocol-dialog\').bind(\'after" +
"Apply\', function () {\r\n            ");

 // Runs on each afterApply event of the dialog. It links the open button, the dialog, the
 // selection tab and both lists by their ids, and selects items when the tab opens.
 Html.ScrollingTab(new Calvanex.UI.LearningCenter.Helpers.ScrollingTabOptions {
            ButtonLinkId = "exam-areas-btn",
            DialogId = "protocol-dialog",
            TabId = "exam-areas-tree-tab",
            ScrollingId= "exam-areas",
            ScrollingViewId = "exam-areas-view",
            SelectWhenOpen = true
        }); 

// data('post') blocks repeat clicks, and the flag clears after 2000 ms whatever the request's
// outcome. A click at 0 s posts, a click at 1 s is ignored, and a click at 2.5 s posts again.
@__output.Write("\r\n        });\r\n\r\n        var button = $(\"#exam-area-save\");\r\n\r\n        button.o" +
"limpbutton();\r\n\r\n        button.on(\'click\', function (e) {\r\n            var target = $(e" +
".target);\r\n\r\n            if (target.data(\'post\') === true)\r\n                return false" +
";\r\n\r\n            target.data(\'post\', true);\r\n\r\n            $.post(\'");

@__output.Write(Url.Action("EditExamResults", "Archive"));

// Only the success path is handled. It shows a message and sets forceReloadTable; a failed post
// shows nothing.
@__output.Write("\', getData()).done(function() {\r\n                $.Calvanex.showSuccess(\'");

@__output.Write(Calvanex.I18N.Calvanex.Archive.AttemptChangesSuccess);

@__output.Write("\');\r\n                window.Archive.forceReloadTable = true;\r\n            });\r\n\r\n    " +
"        setTimeout(function() {\r\n                target.data(\'post\', false);\r\n            }," +
" 2000);\r\n\r\n            return true;\r\n        });\r\n    });\r\n</script>");
}
        
        private void @__BuildControlTree(global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doTUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// The base runs first, and then __RenderTree becomes the render delegate that writes all
        /// of this control's output.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplate_doTUserControl.__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
