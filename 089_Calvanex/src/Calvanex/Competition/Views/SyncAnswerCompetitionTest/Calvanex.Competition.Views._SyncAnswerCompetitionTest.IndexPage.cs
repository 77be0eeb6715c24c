/*
 * Renders the synchronous-answer game table in the SyncQuestionBase master. The Js placeholder
 * emits a script that runs at DOM ready. It checks the local cache and sends the browser to the
 * splash page if the cache is invalid, or to the table page if no competition cookie exists. It
 * then reads the table id from the cookie, sets timeouts from the model, and picks a question
 * service. Finally it binds a knockout view model and starts gameTableWatch polling the table
 * state. Answers are posted back through the service's answered callback. The Info placeholder
 * shows the group picture, a bound count of correct answers and the encoded table name.
 */
namespace Calvanex.Competition.Views.SyncAnswerCompetitionTest {
    using System;
    using System.Linq.Expressions;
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
    using System.Web.Profile;
    using Calvanex.Competition.ViewModels;
    using Calvanex.UI.Helpers;
    using Calvanex.Core.Mvc;
    using Calvanex.I18N;

    public class IndexPage : CalvanexViewPage<GameTableViewModel>, System.Web.SessionState.IRequiresSessionState {

        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        public IndexPage() {
            this.AppRelativeVirtualPath = "~/Views/SyncAnswerCompetitionTest/Index.aspx";
            // Same once-per-type dependency setup as the other pages, here naming
            // SyncQuestionBase.master.
            if ((__initialized == false)) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/SyncQuestionBase.master";
                dependencies[1] = "~/Views/SyncAnswerCompetitionTest/Index.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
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

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(IndexPage __ctrl) {
            this.Title = "NORMELIA";
            this.MasterPageFile = "/Views/Shared/SyncQuestionBase.master";
            this.InitializeCulture();
            // The Js template is registered before the Info template. Both keys must name
            // placeholders in SyncQuestionBase.master.
            this.AddContentTemplate("Calvanex_SyncQuestionBase_Js", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_61)));
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Calvanex_SyncQuestionBase_Info", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_62)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        /// <summary>
        /// The URLs are produced by Url.Action on the server, so the script contains final paths,
        /// not route names.
        /// </summary>
        private void __Render__bctrl_61(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");

            this.Platform.RenderExtensions("/calvanex/competition/sync-test/game-table/js");

            this.Platform.RenderExtensions("/calvanex/competition/sync/cache/js");

            // The cache info comes from AuthCompetitionTable/SyncCompetitionCasheInfo. Its
            // materialId and cacheTimestamp go to isLocalCacheValid, and a false result sets the
            // location to Competition/Splash.
            __output.Write("<script type=\"text/javascript\">\n        $(function () {\n            getSyncCompetitionCasheInfoAsync(\'");

            __output.Write(this.Url.Action("SyncCompetitionCasheInfo", "AuthCompetitionTable"));

            __output.Write("\')\n                .then(function(response) {\n                    if (!isLocalCacheValid(response.materialId, response.cacheTimestamp)) " +
                    "{\n                        window.location.href = \'");

            __output.Write(this.Url.Action("Splash", "Competition"));

            __output.Write("\';\n                    }\n\n                    var competitionCookie = getCookieBy(\'compet" +
                    "itionCookie\');\n                    if (!competitionCookie) {\n                        window.loc" +
                    "ation.href = \'");

            // The localized not-signed-in text is passed as a route value, so it travels in the
            // generated URL to the table page.
            __output.Write(this.Url.Action("Table", "AuthCompetitionTable", new { message = Calvanex.I18N.Calvanex.Competition.NotSignedIn }));

            __output.Write("\';\n                    }\n                    var tableId = getCookieObjectBy(competitionCookie" +
                    ")[\'tableId\'];\n                    Timeouts.prepareForAnswerTimeout = ");

            // The three timeout values are written unquoted, so each appears in the script exactly
            // as its text form.
            __output.Write(this.Model.PrepareForAnswerTimeout);

            __output.Write(";\n                    Timeouts.answerHasBeenGivenTimeoutInSeconds = ");

            __output.Write(this.Model.AnswerHasBeenGivenTimeout);

            __output.Write(";\n                    Timeouts.answerBlinkingTimeout = ");

            __output.Write(this.Model.AnswerBlinkingTimeout);

            __output.Write(";\n                    var questionService;\n                    ");

                    // The branch is chosen on the server. Only one constructor call reaches the
                    // page: TrainingQuestionService when IsTraining is true, otherwise
                    // TextQuestionService(false).
                    if (this.Model.IsTraining) {
                    
            __output.Write("\n                    questionService = new TrainingQuestionService();\n                    ");

                    }
                    else {
                    
            __output.Write("\n                    questionService = new TextQuestionService(false);\n                    ");

                    }
                    
            // applyBindings is scoped to the element with id competition-top, so bindings apply
            // only inside that element.
            __output.Write("\n\n                    var competitionViewModel = new SyncCompetitionViewModel();\n   " +
                    "                 ko.applyBindings(competitionViewModel, $(\'#competition-top\')[0]);\n\n      " +
                    "              startWatch(gameTableWatch, {\n                        questionService: questio" +
                    "nService,\n                        viewModel: competitionViewModel,\n                        e" +
                    "ndpoint: \'");

            // The table id is appended in the browser. For example, tableId 7 gives the
            // GetGameTableState URL followed by "?tableId=7".
            __output.Write(this.Url.Action("GetGameTableState", "SyncAnswerCompetition"));

            __output.Write("\' + \'?tableId=\' + tableId,\n                        completedEndpoint: \'");

            // When the game completes, the watch is given the chart page's Index action, which is
            // served by SyncAnswerCompetitionChart.
            __output.Write(this.Url.Action("Index", "SyncAnswerCompetitionChart"));

            __output.Write("\',\n                        errorEndpoint: \'");

            // The error target is the table page carrying the localized CompetitionIsNotSpent
            // message.
            __output.Write(this.Url.Action("Table", "AuthCompetitionTable", new { message = Calvanex.I18N.Calvanex.Competition.CompetitionIsNotSpent }));

            __output.Write("\',\n                        currentTableName: \'");

            // The table name sits inside a single-quoted JavaScript string, so it is
            // JavaScript-encoded here. In the Info markup it is HTML-encoded instead.
            __output.Write(HttpUtility.JavaScriptStringEncode(this.Model.TableName));

            // The answered callback turns tableId, questionId and answerInfo into form data. It
            // posts to SyncAnswerCompetition/Answer and freezes the screen with the AnswerSent
            // text only when that data is non-empty. An empty result sends nothing.
            __output.Write("\'\n                    });\n\n                    questionService.answered = function (" +
                    "answerResult) {\n                        var result = convertToRequestFormData({\n             " +
                    "               tableId: tableId,\n                            questionId: answerResult.que" +
                    "stionId,\n                            answerInfo: answerResult.answerInfo\n                    " +
                    "    });\n                        if (result.length !== 0) {\n                            $.pos" +
                    "t(\'");

            __output.Write(this.Url.Action("Answer", "SyncAnswerCompetition"));

            __output.Write("\', result);\n                            freeze(\'");

            __output.Write(Calvanex.I18N.Calvanex.Competition.AnswerSent);

            __output.Write("\', \'gameDefault\');\n                        }\n                    }\n" +
                    "                });\n        });\n    </script>\n");

        }

        private void __BuildControl__bctrl_61(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_61));
        }

        /// <summary>
        /// Url.Content resolves the ~ path against the application root. The circle's span is bound
        /// to correctAnswersCount.
        /// </summary>
        private void __Render__bctrl_62(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <div id=\"my-table\">\n        <div id=\"competition-group\">\n            <div id=" +
                    "\"group-img\">\n                <img src=\"");

            __output.Write(this.Url.Content("~/Content/Images/competition-group.png"));

            __output.Write("\"/>\n                <div class=\"circle\" data-bind=\"value: correctAnswersCount\">" +
                    "\n                    <span data-bind=\"text: correctAnswersCount\"></span>\n                " +
                    "</div>\n            </div>\n            <div id=\"group-name\">\n              <p>");

            __output.Write(Calvanex.I18N.Calvanex.Competition.Competitor);

            __output.Write(" \"");

            // HTML-encoded because the name is placed in element text between literal quotes.
            __output.Write(HttpUtility.HtmlEncode(this.Model.TableName));

            __output.Write("\"</p>\n            </div>\n        </div>\n    </div>\n");

        }

        private void __BuildControl__bctrl_62(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_62));
        }

        /// <summary>
        /// The order matches the other pages: base setup, then the control tree, then dependencies,
        /// then request validation.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            base.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }

        public override int GetTypeHashCode() {
            return 1443910738;
        }
    }
}
