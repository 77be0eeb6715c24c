/*
 * Renders the attempt-results dialog and a client-side row action that opens it. __RenderTree
 * writes the page in a fixed order: script extensions, the protocol URL, template partials, the
 * hidden dialog with protocol info and an answers table, the action template, and a script that
 * hides the dialog. FrameworkInitialize installs __RenderTree as the render delegate through
 * __BuildControlTree, so all markup is written when the control renders. The inline script assigns
 * to window.Archive.protocolUrl, so it needs window.Archive to be defined by script emitted
 * earlier on the page.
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
    
    
    public class AttemptResultsActionTemplateUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl {
        
        private static bool __initialized;
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        /// Sets the view's app-relative path. The static flag is set on the first construction in
        /// the AppDomain and then stays true.
        /// </summary>
        public AttemptResultsActionTemplateUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Shared/AttemptResultsActionTemplate.ascx";
            if ((global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplateUserControl.__initialized == false)) {
                global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplateUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Reads and writes a static field, so every instance of this class shares one value.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplateUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplateUserControl.__autoHandlers = value;
            }
        }
        
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// The explicit cast throws InvalidCastException if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        private void @__RenderTree(global::System.Web.UI.HtmlTextWriter @__output, global::System.Web.UI.Control parameterContainer) {

base.Platform.RenderExtensions("/calvanex/archive/js");

@__output.Write("<script type=\"text/javascript\">window.Archive.protocolUrl = \'");

@__output.Write(Url.Action("GetProtocol", "Archive"));

@__output.Write("\';</script>\r\n\r\n");

  Html.RenderPartial("QuestionInfoActionTemplate"); 

@__output.Write("<div id=\"protocol-dialog\" title=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsExamTitle);

@__output.Write("\">\r\n    ");

  // This control has no model of its own, so ProtocolInfo gets a new model with CanViewResults
  // fixed to true.
  Html.RenderPartial("ProtocolInfo", new Calvanex.Archive.ViewModels.AttemptResultViewModel { CanViewResults = true }); 

  Html.RenderPartial("AnswerResultTemplate"); 

@__output.Write("<h1>");

@__output.Write(Calvanex.I18N.Calvanex.Archive.Answers);

@__output.Write("</h1>\r\n    <div class=\"block\">\r\n        ");

 // Sorting and paging are off, so every row appears in one unpaged list. The Correct column
 // renders through the "answer-result" template, and the table element gets the id "test-results".
 Html.Table(new Calvanex.UI.Helpers.TableOptions {
    OmitTemplates = true,
    DeferredInitializationScriptRendering = false,
    Sorting = false,
    Paging = false,
    Columns = new [] {
        new Calvanex.UI.Helpers.ColumnOptions("Number", Calvanex.I18N.Domain.Attempt.Number),    
        new Calvanex.UI.Helpers.ColumnOptions("Question", Calvanex.I18N.Domain.Attempt.Question),            
        new Calvanex.UI.Helpers.ColumnOptions("Answer", Calvanex.I18N.Domain.Attempt.Answer),                              
        new Calvanex.UI.Helpers.ColumnOptions("Correct", Calvanex.I18N.Domain.Attempt.AnswerCorrect) { TemplateId = "answer-result" }
    },
    Actions = new [] {
        new Calvanex.UI.Helpers.TemplateAction("question-info-action")
    }
}, new { Id = "test-results" }); 

@__output.Write("    </div>\r\n</div>\r\n\t\r\n<script type=\"text/html\" id=\"attempt-results-action\">\r\n\t<a" +
" href=\"#\" class=\"icon icon-stats action\" title=\"");

@__output.Write(Calvanex.I18N.Calvanex.Archive.ResultsExamTitle);

// Each row's link calls Archive.showResults with $data.Id(); the call form means Id is read as a
// function. The dialog is hidden as soon as this script runs, and a load handler is meant to show
// it again.
@__output.Write("\" data-bind=\"click: function() { Archive.showResults($data.Id()) }\"></a>\r\n</script>" +
"\r\n\r\n<script>\r\n    $(\'#protocol-dialog\').hide();\r\n    $(\'window\').on(\'load\', fun" +
"ction () {\r\n        $(\'#protocol-dialog\').show();\r\n    })\r\n</script>");
}
        
        private void @__BuildControlTree(global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplateUserControl @__ctrl) {
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderTree));
        }
        
        /// <summary>
        /// Base initialization runs first; only then is the render delegate installed.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::Calvanex.Archive.Views.Shared.AttemptResultsActionTemplateUserControl.__stringResource, 0);
            this.@__BuildControlTree(this);
        }
    }
}
#pragma warning restore 1591
