/*
 * Renders the live synchronous-answer screen on SyncQuestionBase.master, filling its Js, Info and
 * Body regions and leaving Css to the master. FrameworkInitialize builds the tree and then enables
 * request validation. The emitted script first asks the server for cache information and redirects
 * to the Competition splash page when the local cache is not valid. It then copies the model's
 * timeout values into the client Timeouts object and picks a question service by Model.IsTraining.
 * Finally it binds a view model to the master's #competition-top block and starts the demo-table
 * watch using the state, completion and error URLs built here.
 */
using System.Web;
using System.Web.Profile;
using System.Web.SessionState;
using System.Web.UI;
using Calvanex.Competition.ViewModels;
using Calvanex.Core.Mvc;
using Calvanex.I18N;
using Calvanex.UI.Helpers;

namespace Calvanex.Competition.Views.SyncAnswerCompetition
{
    /// <summary>
    /// IRequiresSessionState gives the page read-write access to session state.
    /// </summary>
    public class IndexPage : CalvanexViewPage<DemoTableViewModel>, IRequiresSessionState
    {
        public IndexPage()
        {
            AppRelativeVirtualPath = "~/Views/SyncAnswerCompetition/Index.aspx";
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree(this);
            // Validation is switched on after the tree is built. ValidateInput marks the request
            // collections so they are checked when they are next read, not immediately.
            Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            // ASP.NET includes this value when validating view state for the type, so it has to
            // stay the same for every instance.
            return 332440301;
        }

        private void BuildControlTree(IndexPage page)
        {
            Title = "ОЛИМПОКС";
            // The three ids added below must match placeholders that SyncQuestionBase.master
            // registers, and the master renders each one after its own output for that region.
            MasterPageFile = "/Views/Shared/SyncQuestionBase.master";
            InitializeCulture();
            IParserAccessor parser = page;
            AddContentTemplate("Calvanex_SyncQuestionBase_Js", new CompiledTemplateBuilder(BuildScriptContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_SyncQuestionBase_Info", new CompiledTemplateBuilder(BuildInfoContent));
            parser.AddParsedSubObject(new LiteralControl("\n\n"));
            AddContentTemplate("Calvanex_Body", new CompiledTemplateBuilder(BuildBodyContent));
        }

        private void BuildScriptContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderScriptContent);
        }

        /// <summary>
        /// This output lands in the master's Js region after the master's sync-test bundles, so the
        /// demo-table and cache bundles are emitted after those.
        /// </summary>
        private void RenderScriptContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/competition/sync-test/demo-table/js");
            Platform.RenderExtensions("/calvanex/competition/sync/cache/js");
            output.Write("<script type=\"text/javascript\">\n        $(function () {\n            getSyncCompetitionCasheInfoAsync('");
            output.Write(Url.Action("SyncCompetitionCasheInfo", "AuthCompetitionTable"));
            output.Write("')\n                .then(function(response) {\n                    if (!isLocalCacheValid(response.materialId, response.cacheTimestamp)) {\n                        window.location.href = '");
            output.Write(Url.Action("Splash", "Competition"));
            output.Write("';\n                    }\n\n                    $('button').hide();\n\n                    Timeouts.answerBlinkingTimeout = ");
            // Each model timeout is written straight into the script as the right-hand side of a
            // Timeouts assignment.
            output.Write(Model.AnswerBlinkingTimeout);
            output.Write(";\n                    Timeouts.answerCorrectnessHighlightingTimeout = ");
            output.Write(Model.AnswerCorrectnessHighlightingTimeout);
            output.Write(";\n                    Timeouts.nextStepCountdownDuration = ");
            output.Write(Model.NextStepCountdownDuration);
            output.Write(";\n                    Timeouts.answerHasBeenGivenTimeoutInSeconds = ");
            output.Write(Model.AnswerHasBeenGivenTimeout);
            output.Write(";\n                    Timeouts.failedAnswerHasBeenGivenTimeoutInSeconds = ");
            output.Write(Model.FailedAnswerHasBeenGivenTimeout);
            output.Write(";\n\n                    var questionService;\n                    ");
            // This makes the same IsTraining choice the master uses for its bundles:
            // TrainingQuestionService for training, and otherwise TextQuestionService constructed
            // with true.
            if (Model.IsTraining)
            {
                output.Write("\n                    questionService = new TrainingQuestionService();\n                    ");
            }
            else
            {
                output.Write("\n                    questionService = new TextQuestionService(true);\n                    ");
            }
            // #competition-top comes from the master's Top region, which also holds this page's
            // Info markup. One binding therefore covers questionNumberInfo, shouldShowIcon and
            // infoMessage.
            output.Write("\n\n                    var competitionViewModel = new SyncCompetitionViewModel();\n                    ko.applyBindings(competitionViewModel, $('#competition-top')[0]);\n\n                    startWatch(demoTableWatch, {\n                        questionService: questionService,\n                        viewModel: competitionViewModel,\n                        endpoint: '");
            output.Write(Url.Action("GetDemoTableState", "SyncAnswerCompetition"));
            output.Write("',\n                        completedEndpoint: '");
            output.Write(Url.Action("Index", "SyncAnswerCompetitionChart"));
            output.Write("',\n                        errorEndpoint: '");
            // The error URL carries the localized CompetitionIsNotSpent text as its message query
            // value.
            output.Write(Url.Action("Table", "AuthCompetitionTable", new { message = global::Calvanex.I18N.Calvanex.Competition.CompetitionIsNotSpent }));
            output.Write("'\n                    });\n                });\n        });\n    </script>\n");
        }

        /// <summary>
        /// Static markup for the master's Info region. Its knockout bindings are resolved by the
        /// SyncCompetitionViewModel that the script binds to #competition-top.
        /// </summary>
        private void BuildInfoContent(Control container)
        {
            ((IParserAccessor)container).AddParsedSubObject(new LiteralControl("\n    <div class=\"competition-state-block\">\n        <div class=\"competition-state-info\">\n            <div class=\"calvanex-icon-sandglass\" data-bind=\"visible: shouldShowIcon\"></div>\n            <div class=\"message\" data-bind=\"text: infoMessage\"></div>\n        </div>\n    </div>\n    \n"));
        }

        private void BuildBodyContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderBodyContent);
        }

        /// <summary>
        /// Url.Content resolves each app-relative sound path under the application's virtual
        /// directory, and every audio element is hidden.
        /// </summary>
        private void RenderBodyContent(HtmlTextWriter output, Control container)
        {
            output.Write("\n    <audio id=\"correct_answer\" src=\"");
            output.Write(Url.Content("~/Content/Sounds/correct_answer.mp3"));
            output.Write("\" style=\"display: none\"></audio>\n    <audio id=\"wrong_answer\" src=\"");
            output.Write(Url.Content("~/Content/Sounds/wrong_answer.mp3"));
            output.Write("\" style=\"display: none\"></audio>\n    <audio id=\"answered\" src=\"");
            output.Write(Url.Content("~/Content/Sounds/answered.mp3"));
            output.Write("\" style=\"display: none\"></audio>\n    <audio id=\"gong\" src=\"");
            output.Write(Url.Content("~/Content/Sounds/gong.mp3"));
            output.Write("\" style=\"display: none\"></audio>\n    <audio id=\"clock_tick\" src=\"");
            output.Write(Url.Content("~/Content/Sounds/clock_tick.mp3"));
            output.Write("\" style=\"display: none\"></audio>\n");
        }
    }
}
