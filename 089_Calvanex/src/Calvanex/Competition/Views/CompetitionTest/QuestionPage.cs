/*
 * Hosts the question player for a competition test inside BasicQuestionBase.master through one
 * content template. The template writes an app-root element and the player scripts taken from
 * platform extensions. Its inline JavaScript loads all questions with a GET to GetAllQuestions,
 * sets the player's locale from the i18next cookie, and posts each answer to AnswerQP. The answer
 * response drives navigation: a course change redirects to Competition Index with a message, a
 * missing registration reloads the page, and a finished test goes to FinalPage. On the server, the
 * page only resolves URLs and resource strings.
 */
using Calvanex.Competition.ViewModels;
using Calvanex.I18N;
using Calvanex.UI.Helpers;
namespace Calvanex.Competition.Views.CompetitionTest
{
    /// <summary>
    /// Typed with CompetitionTestQuestionViewModel, although the render method does not read Model.
    /// </summary>
    public class QuestionPage : Calvanex.Core.Mvc.CalvanexViewPage<CompetitionTestQuestionViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
    
#line default
    #line hidden
        /// <summary>
        /// Shared by all QuestionPage instances; set once the dependency list has been stored.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Not assigned in this class; passed to SetStringResourcePointer in FrameworkInitialize.
        /// </summary>
        private static object @__stringResource;
        
        /// <summary>
        /// Wrapped master page and view paths, attached in FrameworkInitialize.
        /// </summary>
        private static object @__fileDependencies;
        
        private static int @__autoHandlers;
        
        public QuestionPage() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Views/CompetitionTest/Question.aspx";
            // The dependency list is built once per type. It includes BasicQuestionBase.master,
            // whose ContentPlaceHolder must be named Calvanex_BasicQuestionBase_Content.
            if (!@__initialized) {
                dependencies = new string[2];
                dependencies[0] = "/Views/Shared/BasicQuestionBase.master";
                dependencies[1] = "~/Views/CompetitionTest/Question.aspx";
                @__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                @__initialized = true;
            }
        }
        
        /// <summary>
        /// Returns the HttpApplication of the current request context.
        /// </summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Throws InvalidCastException if the context profile is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Sets the title, assigns the master page and initialises the culture, in that order,
        /// before the single content template is registered; no literal controls are added to the
        /// page.
        /// </summary>
        private void @__BuildControlTree(global::Calvanex.Competition.Views.CompetitionTest.QuestionPage @__ctrl) {

        #line 1 "~/Views/CompetitionTest/Question.aspx"
            base.Title = "ПРОФЭКЗАМЕН";
        
        
        #line default
        #line hidden

        
        #line 3 "~/Views/CompetitionTest/Question.aspx"
        this.MasterPageFile = "/Views/Shared/BasicQuestionBase.master";

        #line default
        #line hidden
            this.InitializeCulture();

        #line 4 "~/Views/CompetitionTest/Question.aspx"
            // The template gets a render delegate because its markup contains server-resolved URLs
            // and resource text.
            @__ctrl.AddContentTemplate("Calvanex_BasicQuestionBase_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControl__bctrl_20)));
            
        #line default
        #line hidden
        }

        /// <summary>
        /// Writes the player host element, the player scripts, and the client logic that loads
        /// questions, posts answers and reacts to the server's flags.
        /// </summary>
        private void @__Render__bctrl_20(System.Web.UI.HtmlTextWriter @__output, System.Web.UI.Control parameterContainer) {
            @__output.Write("\n    <div id=\"player-container\">\n        <app-root></app-root>\n        ");
            
        #line default
        #line hidden
            
        #line 7 "~/Views/CompetitionTest/Question.aspx"
            Platform.RenderExtensions("/calvanex/angular-questions-player/js");
            
        #line default
        #line hidden
            // For user agents containing MSIE or Trident/, the script sets competition-content's
            // borderRadius to 0px; onFinish then sends the browser to FinalPage.
            @__output.Write("</div>\n\n    <script type=\"text/javascript\">\n        if (navigator.userA" +
                    "gent.indexOf(\'MSIE\') !== -1\n            || navigator.appVersion.indexOf(\'Trident/" +
                    "\') > -1) {\n            document.getElementById(\'competition-content\').style.bo" +
                    "rderRadius = \'0px\';\n        }\n\n        function onFinish() {\n            windo" +
                    "w.location.href = \'");
            
        #line default
        #line hidden
            
        #line 16 "~/Views/CompetitionTest/Question.aspx"
            // The area route value makes the URL point at the Competition area; the player's
            // onStop and onFinish are both set to onFinish further down.
            @__output.Write(Url.Action("FinalPage", "CompetitionTest", new { area = "Competition" }));
            
        #line default
        #line hidden
            @__output.Write("\';\n        };\n\n        function onRegister() {\n            document.locati" +
                    "on.reload(true);\n        };\n\n        function onCourseChange() {\n            " +
                    "window.location.href = \'");
            
        #line default
        #line hidden
            
        #line 22 "~/Views/CompetitionTest/Question.aspx"
            // The CourseChanged text is not a route parameter, so Url.Action adds it to the query
            // string as message, URL-encoded.
            @__output.Write(Url.Action("Index", "Competition", new { message = Calvanex.I18N.Calvanex.Competition.CourseChanged }));
            
        #line default
        #line hidden
            // setStatistics reads CurrentQuestionNumber, TotalQuestions, TablePlace and
            // IncorrectAnswers from resp.Statistics. setHeight sets middle-alight to 65vh minus
            // the question text height; with a question text 150px high this gives calc(65vh -
            // 150px). When competition-content contains images, the height is set in each image's
            // onload handler instead of immediately.
            @__output.Write("\';\n        };\n\n        function setStatistics(resp) {\n            $(\'#curre" +
                    "nt\').html(resp.Statistics.CurrentQuestionNumber + \" / <span class=\\\"white normal\\" +
                    "\">\" + resp.Statistics.TotalQuestions + \"</span>\");\n            $(\'#tablePlace\').te" +
                    "xt(resp.Statistics.TablePlace);\n            $(\'#incorrectAnswers\').text(resp.Statis" +
                    "tics.IncorrectAnswers);\n        };\n\n        function setHeight() {\n            " +
                    "var img = document.getElementById(\'competition-content\').getElementsByTagName(\'img\'" +
                    ");\n            if (img.length > 0) {\n                for (var i = 0; i < img.length" +
                    "; i++) {\n                    img[i].onload = function () {\n                        $" +
                    "(\".middle-alight\").height(\'calc(65vh - \' + $(\".question-text\").height() + \'px)\');" +
                    "\n                    };\n                }\n            }\n            else {\n      " +
                    "          $(\".middle-alight\").height(\'calc(65vh - \' + $(\".question-text\").height() + " +
                    "\'px)\');\n            }\n        };\n\n        $.get(\'");
            
        #line default
        #line hidden
            
        #line 45 "~/Views/CompetitionTest/Question.aspx"
            // After the GET, the locale falls back to 'ru' when the i18next cookie is missing;
            // otherwise the part before the first hyphen is kept, so 'en-US' becomes 'en'.
            @__output.Write(Url.Action("GetAllQuestions", "CompetitionTest", new { area = "Competition"}));
            
        #line default
        #line hidden
            // Answer buttons are disabled while a post is pending and re-enabled in the always
            // callback, which runs after both success and failure.
            @__output.Write("\', function(response) {\n                \n            var locale = $.Calvanex." +
                    "getCookie(\'i18next\');\n\n            if (!locale) {\n                locale = \'ru" +
                    "\'\n            } else {\n                locale = locale.split(\'-\')[0];\n      " +
                    "      }\n\n            response.settings.locale = locale;\n\n            var qu" +
                    "estionPlayer = new QuestionPlayer(response.questions, response.settings, null, true" +
                    ");\n\n            questionPlayer.onAnswer = function (answerRequest) {\n            " +
                    "    $(\'.answer-button\').prop(\'disabled\', true);\n                var request = conv" +
                    "ertToRequestFormData({\n                    questionId: answerRequest.questionId," +
                    "\n                    answers: answerRequest.ids,\n                    contents: answe" +
                    "rRequest.contents,\n                    type: answerRequest.type\n                });" +
                    "\n\n                makePostRequestToAnswerMethod(request, questionPlayer, response" +
                    ", answerRequest).always(function () {\n                    $(\'.answer-button\').prop(\'disabled\', false);\n                });\n  " +
                    "          };\n\n            questionPlayer.onStop = questionPlayer.onFinish = onFin" +
                    "ish;\n\n            setHeight();\n        });\n\n        function makePostRequestTo" +
                    "AnswerMethod(request, questionPlayer, response, answerRequest) {\n                " +
                    "return $.post(\'");
            
        #line default
        #line hidden
            
        #line 84 "~/Views/CompetitionTest/Question.aspx"
            // The success handler checks courseChanged, notRegister and isFinished in that order,
            // then updates the statistics. The done handler then advances the player, clears
            // localStorage, finishes when every question is answered and resizes. On failures with
            // a status other than 400 or 500, responseText is replaced with NoServerConnection.
            @__output.Write(Url.Action("AnswerQP", "CompetitionTest", new { area = "Competition"}));
            
        #line default
        #line hidden
            @__output.Write("\', request, function(answerResponse) {\n                    if (answerRespons" +
                    "e.courseChanged)\n                        onCourseChange();\n                    i" +
                    "f (answerResponse.notRegister)\n                        onRegister();\n            " +
                    "        if (answerResponse.isFinished)\n                        questionPlayer.onF" +
                    "inish();\n                    setStatistics(answerResponse);\n                })\n          " +
                    "      .fail(function(xhr) {\n                    if (xhr.status !== 400 && xhr.stat" +
                    "us !== 500) \n                        xhr.responseText = \"NoServerConnection\";\n     " +
                    "           })\n                .done(function () {\n                    questionPlay" +
                    "er.setNextQuestionIfExists(answerRequest);\n                    localStorage.clear();" +
                    "\n                    if (questionPlayer.areAllQuestionsAnswered())\n                " +
                    "        questionPlayer.onFinish();\n\n                    setHeight();\n             " +
                    "   });\n            };\n    </script>\n");
            
        #line default
        #line hidden

        }

        /// <summary>
        /// Sets the render delegate on the template's container control.
        /// </summary>
        private void @__BuildControl__bctrl_20(System.Web.UI.Control @__ctrl) {
			@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__bctrl_20));
        }

        /// <summary>
        /// The order is base setup, control tree, dependencies, then request validation.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            SetStringResourcePointer(@__stringResource, 0);
            @__BuildControlTree(this);
            AddWrappedFileDependencies(@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Reads and writes the static field, so the value is shared by all instances.
        /// </summary>
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return @__autoHandlers;
            }
            set {
                @__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Returns a fixed number for this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 1664494155;
        }
    }
}
