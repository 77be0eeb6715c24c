/*
 * Renders the attempt-results history block for an AttemptResultViewModel. It passes the archive
 * script path to the platform helper, then writes an inline script that publishes action URLs on
 * window.Archive, then a protocol dialog that embeds several partial views and, when
 * CanViewResults is true, an answers table. FrameworkInitialize calls __BuildControlTree, which
 * installs __RenderTree as the render delegate, so all output comes from that one method in the
 * order it is written. The three static fields are shared by every instance of the class in the
 * application domain.
 */
#pragma warning disable 1591

namespace Calvanex.Archive.Views.Shared {
    
    public class AttemptResultsHistoryTemplate_doTUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Archive.ViewModels.AttemptResultViewModel> {
        
        /// <summary>
        /// Static flag that the first constructed instance sets to true; later constructors find it
        /// already set and leave it unchanged.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static value handed to SetStringResourcePointer, with offset 0, each time
        /// FrameworkInitialize runs.
        /// </summary>
        private static object __stringResource;

        /// <summary>
        /// Backing store for AutoHandlers; because it is static, a value set through one instance
        /// is read back by all of them.
        /// </summary>
        private static int __autoHandlers;

        public AttemptResultsHistoryTemplate_doTUserControl() {
            // Ties the instance to its .ascx virtual path, which the control uses when resolving
            // paths relative to itself.
            this.AppRelativeVirtualPath = "~/Views/Shared/AttemptResultsHistoryTemplate_doT.ascx";
            if ((__initialized == false)) {
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes only the shared static field and adds no logic of its own.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }

        /// <summary>
        /// Read through Context, so it is only usable while the control is attached to an HTTP
        /// request.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // Direct cast: a profile object of another type throws InvalidCastException, while
                // a null profile passes through as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// The order of the calls below is the order of the page: moving a write or a partial moves
        /// its markup in the response.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
#line 1 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Runs before any markup is written. The inline script that follows assigns properties on
// window.Archive, so that object must already exist in the browser when the script runs, or the
// assignment throws.
Calvanex.UI.Helpers.PlatformExtensions.RenderExtensions((Calvanex.Core.Mvc.PlatformHelper)(this.Platform), "/calvanex/archive/js");

#line default
#line hidden
#line 2 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write("<script type=\"text/javascript\">\r\n    window.Archive.protocolUrl = \'");

#line default
#line hidden
#line 4 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// The resolved URL goes inside a single-quoted JavaScript string, so protocolUrl ends up holding
// the address of GetEmployeeHistoryProtocol on StHome.
__output.Write(this.Url.Action("GetEmployeeHistoryProtocol", "StHome"));

#line default
#line hidden
#line 4 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write("\';\r\n    window.Archive.printUrl      = \'");

#line default
#line hidden
#line 5 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// printUrl targets Print on Archive in the Admin area, the same route that ProtocolHistoryInfo
// builds its print links on.
__output.Write(this.Url.Action("Print", "Archive", new { area = "Admin" }));

#line default
#line hidden
#line 5 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Sets alternativeView to true and closes the script block before any partial views are rendered.
__output.Write("\';\r\n    window.Archive.alternativeView = true;\r\n</script>\r\n\r\n");

#line 9 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Placed between the script and the dialog, so the question-info markup appears ahead of the
// dialog container.
System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial((System.Web.Mvc.HtmlHelper)(this.Html), "QuestionInfoHistoryTemplate");

#line default
#line hidden
#line 9 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Opens the protocol dialog container, titled with the localized ResultsExamTitle; the final write
// below closes it.
__output.Write("<div id=\"protocol-dialog\" title=\"");

#line default
#line hidden
#line 10 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsExamTitle);

#line default
#line hidden
#line 10 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write("\" class=\'calvanex-dropdown hide-elements\'>\r\n    ");

#line 11 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Passes a fresh view model carrying only CanViewResults. ProtocolHistoryInfo reads no other
// server-side model property, so the defaults in the rest of the object do not change its output.
System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial((System.Web.Mvc.HtmlHelper)(this.Html), "ProtocolHistoryInfo", new global::Calvanex.Archive.ViewModels.AttemptResultViewModel {
        CanViewResults = Model.CanViewResults
    });

#line default
#line hidden
#line 13 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// The three template partials are written one after another inside the dialog, in this order.
System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial((System.Web.Mvc.HtmlHelper)(this.Html), "AnswerResultTemplate");

#line default
#line hidden
#line 13 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial((System.Web.Mvc.HtmlHelper)(this.Html), "AnswerPrepareResultTemplate");

#line default
#line hidden
#line 13 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial((System.Web.Mvc.HtmlHelper)(this.Html), "QuestionTemplate");

#line default
#line hidden
#line 13 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// The hidden attempt-id input starts with an empty value; nothing in this view fills it.
__output.Write("<input type=\"hidden\" id=\"attempt-id\" value=\"\">\r\n\r\n    ");

#line 15 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// The answers block is written only when CanViewResults is true; otherwise the dialog holds just
// the info section and the templates.
if (Model.CanViewResults) {

#line default
#line hidden
#line 15 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write("<div id=\"test-results-table-block\">\r\n        <h1>");

#line default
#line hidden
#line 16 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write(Calvanex.I18N.Calvanex.Archive.Answers);

#line default
#line hidden
#line 16 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write("</h1>\r\n        <div class=\"block\">\r\n            ");

#line 18 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Four columns: Number; Question at 40% width using template question-template-result; Answer; and
// Correct using template answer-prepare-result. Sorting and paging are off. The single row action
// uses question-info-action, the template that QuestionInfoActionTemplate defines. With
// DeferredInitializationScriptRendering set, the matching TableInitializationScript call for id
// test-results comes after the dialog is closed.
Calvanex.UI.Helpers.TableHelpers.Table((System.Web.Mvc.HtmlHelper)(this.Html), new Calvanex.UI.Helpers.TableOptions {OmitTemplates = true, DeferredInitializationScriptRendering = true, Sorting = false, Paging = false, 
                Columns = new Calvanex.UI.Helpers.ColumnOptions[] {new Calvanex.UI.Helpers.ColumnOptions("Number", Calvanex.I18N.Domain.Attempt.Number, null, true), new Calvanex.UI.Helpers.ColumnOptions("Question", Calvanex.I18N.Domain.Attempt.Question, "40%", true) {TemplateId = "question-template-result"}, new Calvanex.UI.Helpers.ColumnOptions("Answer", Calvanex.I18N.Domain.Attempt.Answer), new Calvanex.UI.Helpers.ColumnOptions("Correct", Calvanex.I18N.Domain.Attempt.AnswerCorrect) {TemplateId = "answer-prepare-result"}}, 
                Actions = new Calvanex.UI.Helpers.RowAction[]{new Calvanex.UI.Helpers.TemplateAction("question-info-action")}}, new {id = "test-results"});

#line default
#line hidden
#line 22 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
__output.Write("</div>\r\n    </div>\r\n    ");

#line 24 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
}

#line default
#line hidden
#line 24 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Closes the protocol-dialog div on both paths of the CanViewResults branch.
__output.Write("</div>\r\n\r\n");

#line 27 "PLATFORM/TestingPlatform.Archive.Views/Shared/AttemptResultsHistoryTemplate_doT.ascx"
// Written outside the CanViewResults condition, so the script for test-results is emitted even
// when the table itself was not rendered.
Calvanex.UI.Helpers.TableHelpers.TableInitializationScript((System.Web.Mvc.HtmlHelper)(this.Html), "test-results");

#line default
#line hidden
        }
        
        private void __BuildControlTree(AttemptResultsHistoryTemplate_doTUserControl __ctrl) {
            // With this delegate installed, rendering the control calls __RenderTree rather than
            // rendering a collection of child controls.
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
