using System;
using System.Web;
using System.Web.Mvc.Html;
using System.Web.Profile;
using System.Web.UI;
using Calvanex.UI.Helpers;

namespace Calvanex.Competition.Views.CompetitionTest
{
    public partial class TrainingQuestionPage : Calvanex.Core.Mvc.CalvanexViewPage<Calvanex.Competition.ViewModels.CompetitionTrainingQuestionViewModel>
    {
        private static bool __initialized;
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;

        public TrainingQuestionPage()
        {
            AppRelativeVirtualPath = "~/Views/CompetitionTest/TrainingQuestion.aspx";
            if (!__initialized)
            {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/BasicQuestionBase.master";
                dependencies[1] = "~/Views/CompetitionTest/TrainingQuestion.aspx";
                __fileDependencies = GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        [Obsolete]
        protected override int AutoHandlers
        {
            get { return __autoHandlers; }
            set { __autoHandlers = value; }
        }

        protected HttpApplication ApplicationInstance
        {
            get { return Context.ApplicationInstance; }
        }

        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        private void __BuildControlTree(TrainingQuestionPage __ctrl)
        {
            Title = "NORMELIA";
            MasterPageFile = "/Views/Shared/BasicQuestionBase.master";
            InitializeCulture();

            AddContentTemplate("Calvanex_BasicQuestionBase_Js", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__Js));
            System.Web.UI.IParserAccessor __parser = (System.Web.UI.IParserAccessor)__ctrl;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));

            AddContentTemplate("Calvanex_BasicQuestionBase_Content", new System.Web.UI.CompiledTemplateBuilder(__BuildControl__Content));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void __Render__Js(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            Platform.RenderExtensions("/calvanex/competition/sync-test/game-table/js");
            Platform.RenderExtensions("/calvanex/competition/sync/cache/js");
            __output.Write("<script type=\"text/javascript\">\n        $(function () {\n\n            var viewModel" +
                " = {\n                currentQuestionNumber: ko.observable('");
            __output.Write(Model.Statistics.CurrentQuestionNumber);
            __output.Write("' + ' / ' + '");
            __output.Write(Model.Statistics.TotalQuestions);
            __output.Write("'),\n                incorrectAnswers: ko.observable('");
            __output.Write(Model.Statistics.IncorrectAnswers);
            __output.Write("'),\n                tablePlace: ko.observable('");
            __output.Write(Model.Statistics.TablePlace);
            __output.Write("'),\n                isTraining: '");
            __output.Write(Model.IsTraining);
            __output.Write("' === 'True' ? true : false\n" +
                "            };\n" +
                "            var lastAnswer = {};\n" +
                "            var lastResponse = {};\n\n" +
                "            getSyncCompetitionCasheInfoAsync('");
            __output.Write(Url.Action("SyncCompetitionCasheInfo", "AuthCompetitionTable"));
            __output.Write("')\n" +
                "                .then(function(response) {\n" +
                "                    if (!isLocalCacheValid(response.materialId, response.cacheTimestamp)) {\n" +
                "                        window.location.href = '");
            __output.Write(Url.Action("Splash", "Competition"));
            __output.Write("';\n" +
                "                    }\n\n" +
                "                    var competitionCookie = getCookieBy('competitionCookie');\n" +
                "                    if (!competitionCookie) {\n" +
                "                        window.location.href = '");
            __output.Write(Url.Action("Table", "AuthCompetitionTable", new { message = Calvanex.I18N.Calvanex.Competition.NotSignedIn }));
            __output.Write("';\n" +
                "                    }\n" +
                "                    var questionService = new TrainingQuestionService();\n" +
                "                    questionService.answered = function (answerResult) {\n" +
                "                        var self = this;\n\n" +
                "                        var answerId;\n" +
                "                        if (answerResult.orderQuestion === undefined) {\n" +
                "                            answerId = answerResult.answerInfo.ids[0];\n" +
                "                        } else {\n" +
                "                            answerId = 0;\n" +
                "                        }\n\n" +
                "                        lastAnswer = {\n" +
                "                            questionId: answerResult.questionId,\n" +
                "                            answerInfo: answerResult.answerInfo,\n" +
                "                            orderQuestion: !!answerResult.orderQuestion,\n" +
                "                            answerId: answerId\n" +
                "                        };\n\n" +
                "                        if (lastAnswer.orderQuestion || lastAnswer.answerInfo.ids.length > 0) {\n" +
                "                            $.post('");
            __output.Write(Url.Action("AnswerTraining", "CompetitionTest"));
            __output.Write("',\n" +
                "                                $.param(lastAnswer, true),\n" +
                "                                function (response) {\n" +
                "                                    lastResponse = response;\n" +
                "                                    viewModel.tablePlace(lastResponse.tablePlace);\n" +
                "                                    if (lastAnswer.orderQuestion) {\n" +
                "                                        self.closePlayerModal();\n" +
                "                                        return;\n" +
                "                                    }\n" +
                "                                    questionService.showCorrectness(lastAnswer.answerInfo, lastResponse.isLastAnswerCorrect);\n" +
                "                                    questionService.player.player.currentLayerViolation = lastResponse.isLastAnswerCorrect;\n" +
                "                                    questionService.player.player.showModalManual();\n" +
                "                                    viewModel.incorrectAnswers(lastResponse.incorrectAnswers);\n" +
                "                                });\n" +
                "                        }\n" +
                "                    }\n\n" +
                "                    questionService.closePlayerModal = function() {\n" +
                "                        if (lastResponse.success) {\n" +
                "                            if (lastResponse.allCorrectAnswersFound) {\n" +
                "                                questionService.setQuestion(lastResponse.nextQuestionId);\n" +
                "                                var currentQuestionNumber = lastResponse.answeredQuestionsCount + 1;\n" +
                "                                viewModel.currentQuestionNumber(getCurrentQuestionTextBy(currentQuestionNumber));\n" +
                "                            }\n" +
                "                        } else {\n" +
                "                            if (lastResponse.redirect) {\n" +
                "                                window.location.href = '");
            __output.Write(Url.Action("Table", "AuthCompetitionTable", new { message = Calvanex.I18N.Calvanex.Competition.MaterialsMayHaveChanged }));
            __output.Write("';\n" +
                "                            } else {\n" +
                "                                window.location.href = '");
            __output.Write(Url.Action("FinalPage", "CompetitionTest"));
            __output.Write("';\n" +
                "                            }\n" +
                "                        }\n" +
                "                    }\n\n" +
                "                    questionService.setQuestion('");
            __output.Write(Model.FirstQuestionId);
            __output.Write("');\n                    ko.applyBindings(viewModel);\n                })\n      " +
                "          .fail(function() {\n                    console.log('Fail');\n            " +
                "    });\n        });\n        \n        function getCurrentQuestionTextBy(questionNumb" +
                "er) {\n            return questionNumber + ' / ' + '");
            __output.Write(Model.Statistics.TotalQuestions);
            __output.Write("';\n        }\n    </script>\n");
        }

        private void __BuildControl__Js(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__Js));
        }

        private void __Render__Content(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer)
        {
            __output.Write("\n    ");
            Html.RenderPartial("~/Views/Shared/CompetitionTrainingQuestion.ascx");
            __output.Write("\n");
        }

        private void __BuildControl__Content(System.Web.UI.Control __ctrl)
        {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__Content));
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            SetStringResourcePointer(__stringResource, 0);
            __BuildControlTree(this);
            AddWrappedFileDependencies(__fileDependencies);
            Request.ValidateInput();
        }

        public override int GetTypeHashCode()
        {
            return 1725954029;
        }

        static TrainingQuestionPage()
        {
        }
    }
}
