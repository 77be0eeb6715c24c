/*
 * Renders the question-answering page of an exam inside the TestLayout master page. On the server
 * it writes only the frame: an abort link, an optional hidden preshift form, a mobile close link
 * and a questions line built from Model.Results. The questions themselves are loaded by browser
 * script. That script fetches every question for the attempt and test from GetAllQuestions, runs
 * them in a QuestionPlayer, and posts each answer to Exam/Answer. After each answer it marks the
 * next result indicator, and it navigates to Exam/Result once the server reports the exam
 * finished. The first constructed instance builds the static dependency list, and later instances
 * reuse it.
 */
namespace Calvanex.Test.Views.Exam {
    
    
    /// <summary>
    ///QuestionPage
    ///</summary>
    public class QuestionPage : System.Web.Mvc.ViewPage<Calvanex.Test.ViewModels.RenderQuestionViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        private static object __stringResource;
        
        /// <summary>
        /// Wrapped dependency list for the master page and this page. It is built once and attached
        /// in every FrameworkInitialize.
        /// </summary>
        private static object __fileDependencies;
        
        private static int __autoHandlers;
        
        private static bool __initialized = false;
        
        /// <summary>
        ///QuestionPage Constructor
        ///</summary>
        public QuestionPage() {
            this.AppRelativeVirtualPath = "~/Views/Exam/Question.aspx";
            // Only the first instance builds the dependency array; the guard flag stays true for
            // the life of the application domain.
            if (!__initialized) {
                string[] dependencies = new string[2];
                dependencies[0] = "/Views/Shared/TestLayout.master";
                dependencies[1] = "~/Views/Exam/Question.aspx";
                __fileDependencies = this.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }
        
        [System.Obsolete()]
        protected override int AutoHandlers {
            get {
                return __autoHandlers;
            }
            set {
                __autoHandlers = value;
            }
        }
        
        /// <summary>
        ///ApplicationInstance auto-generated property.
        ///</summary>
        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return ((System.Web.HttpApplication)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///Profile auto-generated property.
        ///</summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///BuildContentTypes method.
        ///</summary>
        private void BuildContentTypes() {
            // The template names below must match content placeholders in this master page. This
            // page registers no Css template.
            this.MasterPageFile = "/Views/Shared/TestLayout.master";
            this.InitializeCulture();
            this.AddContentTemplate("Briefing_SidebarFooter", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_8));
            System.Web.UI.IParserAccessor __parser = this;
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_9));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_ContentFooter", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__bctrl_10));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }
        
        /// <summary>
        /// Desktop sidebar abort button. For a preshift briefing it goes to the PreshiftBriefing
        /// index. Otherwise it goes to the Cabinet index in the Briefing area with the session id
        /// as Attempt and the worker id, and a null Worker yields a null WorkerId.
        /// </summary>
        private void __Render__bctrl_8(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <div class=\"desktopVersion\">\n        ");
            Calvanex.Briefing.UI.ButtonExtensions.BriefingButton(((System.Web.Mvc.HtmlHelper)(this.Html)), "Прервать", (this.Model.IsPreshiftBriefing ?
                        this.Url.Action("Index", "PreshiftBriefing", new {
                                Area = "PreshiftBriefing"}) : this.Url.Action("Index", "Cabinet", new {
                                Area = "Briefing",
                                Attempt = this.Model.Login.Session.Id,
                                WorkerId = (this.Model.Login.Worker != null ?
                                        this.Model.Login.Worker.Id : default(int?))})), 
                    new {@class = "sidebar-system-button"});
            __output.Write("</div>\n");
        }

        private void __BuildControl__bctrl_8(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_8);
        }

        /// <summary>
        /// Main content: the optional preshift form, the mobile close link and the whole client
        /// script that drives the question player.
        /// </summary>
        private void __Render__bctrl_9(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            // The form exists only for preshift briefings. The script's redirectToPreshift branch
            // submits it by its id, preshift-form; on other pages that selector matches nothing
            // and the submit does nothing.
            if (this.Model.IsPreshiftBriefing) {
                // Posts to the Begin action of the PreshiftBriefing/PreshiftBriefing controller.
                // Disposing the using block writes the closing form tag, which is why the hidden
                // fields are written inside it.
                using (System.Web.Mvc.Html.FormExtensions.BeginForm(((System.Web.Mvc.HtmlHelper)(this.Html)), "Begin", "PreshiftBriefing/PreshiftBriefing", System.Web.Mvc.FormMethod.Post, new { id = "preshift-form"})) {
                    __output.Write(System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "WorkerId", this.Model.Login.Worker.Id));
                    __output.Write("\n                ");
                    __output.Write(System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "LoginId", this.Model.Login.Id));
                    __output.Write("\n                ");
                    // IgnoreUpdate is always posted as the literal "true".
                    __output.Write(System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "IgnoreUpdate", "true"));
                    __output.Write("\n                ");
                    // The dotted name Login.Evidence lets model binding fill the nested Login
                    // object. The id evidence gives script a fixed handle on the field.
                    __output.Write(System.Web.Mvc.Html.InputExtensions.Hidden(this.Html, "Login.Evidence", this.Model.Login.Evidence, new { id = "evidence"}));
                    __output.Write("\n            ");
                }
            }
            __output.Write("<div class=\"mobileVersion\"  style=\"display:none\">\n    <div class=\"helpclose" +
                    "-icon\">\n        <a href=\"");
            // Same target as the desktop abort button, rendered as the close icon link of a block
            // that starts hidden with display:none.
            __output.Write(this.Model.IsPreshiftBriefing ? this.Url.Action("Index", "PreshiftBriefing", new {
                        Area = "PreshiftBriefing"}) : this.Url.Action("Index", "Cabinet", new {
                            Area = "Briefing",
                            Attempt = this.Model.Login.Session.Id,
                            WorkerId = (this.Model.Login.Worker != null ? this.Model.Login.Worker.Id : default(int?))}));
            // For IE, detected by MSIE or Trident, the script squares the content border.
            // setPadding centres .middle-alight vertically: free space = row height − (question
            // text height + 40) − block height. For example, 500 − (100 + 40) − 200 = 160 gives a
            // padding-top of 80, and negative free space leaves the padding unchanged. setHeight
            // defers this until images load, because their heights change the layout.
            __output.Write("\"></a>\n    </div>\n</div>\n\n\t<script type=\"text/javascript\">\n\t    " +
                    "if (navigator.userAgent.indexOf('MSIE') !== -1\n            || navigator.appVer" +
                    "sion.indexOf('Trident/') > -1) {\n            document.getElementById('content')." +
                    "style.borderRadius = '0px';\n\t    }\n\n\t    function setCustomStylesInQues" +
                    "tionPlayer() {\n\t        if (navigator.userAgent.indexOf('MSIE') !== -1\n      " +
                    "          || navigator.appVersion.indexOf('Trident/') > -1) {\n\t            var" +
                    " dragElems = document.getElementsByClassName('drag-and-drop');\n\t            " +
                    "if (dragElems.length > 0)\n                    dragElems[0].style.verticalAlign =" +
                    " 'top';\n\n                $(\".briefing-theme .matched-answers-container\").css('display', 'table');\n" +
                    "                $(\".middle-bag-element\").css('right', '-10px');\n\t        }\n\t    };\n\n\t    function setPadding() {\n\t        " +
                    "var defaultPaddingsSum = 40;\n\t        var freeSpace = $('.content-row')." +
                    "height()-($('.question-text').height() + defaultPaddingsSum)-$('.middle-alight')" +
                    ".height();\n\t        if (freeSpace >= 0)\n\t            $('.middle-alight').c" +
                    "ss('padding-top', freeSpace/2);\n\t    }\n\n\t    function setHeight() {\n\t  " +
                    "      var img = $('img');\n\t        if (img.length > 0) {\n\t            " +
                    "for (var i = 0; i < img.length; i++){\n\t                img[i].onload = functio" +
                    "n () {\n\t                    setPadding();\n\t                };\n\t           " +
                    " }\n\t        } else {\n\t            setPadding();\n\t        }\n\t    }" +
                    ";\n\n        function onFinish() {\n            window.location.href = '");
            // onFinish navigates to the Result page with Attempt, LoginId and TestId as URL
            // values.
            __output.Write(this.Url.Action("Result", "Exam", new {
                        Attempt = this.Model.Attempt,
                        LoginId = this.Model.Login.Id,
                        TestId = this.Model.TestId}));
            __output.Write("';\n        };\n\n        $.get('");
            // Loads every question for this attempt and test in one GET, before any answering
            // starts.
            __output.Write(this.Url.Action("GetAllQuestions", "Exam", new {
                        Attempt = this.Model.Attempt,
                        TestId = this.Model.TestId}));
            // The response is checked in a fixed order: the preshift redirect first, then an
            // already finished exam. Only after both does the script clear the stored
            // player-question-answers entry and build a new player.
            __output.Write("', function (response) {\n            if (response.redirectToPreshift) {\n     " +
                    "           $(\"#preshift-form\").submit();\n                return;\n            }" +
                    "\n\n            if (response.settings && response.settings.isFinished) {\n       " +
                    "         onFinish();\n                return;\n            }\n\n            loc" +
                    "alStorage.removeItem(\"player-question-answers\");\n\n            var questionPlaye" +
                    "r = new QuestionPlayer(response.questions, response.settings, '");
            // The attempt is written inside single quotes, so the script receives it as a string.
            __output.Write(this.Model.Attempt);
            __output.Write("');\n\n            questionPlayer.onAnswer = function (answerRequest) {\n  " +
                    "              for (var i = 0; i < answerRequest.contents.length; i++) {\n         " +
                    "           answerRequest.contents[i] = encodeURIComponent(answerRequest.conten" +
                    "ts[i]);\n                }\n                var request = convertToRequestFormDat" +
                    "a({\n                    Attempt: '");
            __output.Write(this.Model.Attempt);
            __output.Write("',\n                    TestId: ");
            // TestId is written without quotes and lands in the script as a numeric literal.
            __output.Write(this.Model.TestId);
            // Each answer content string is URL-encoded before the request is turned into form
            // data together with the question id, answer type and selected ids.
            __output.Write(",\n                    QuestionId: answerRequest.questionId,\n                  " +
                    "  Info: {\n                        Type: answerRequest.type,\n                    " +
                    "    Ids: answerRequest.ids,\n                        Contents: answerRequest.con" +
                    "tents\n                    }\n                });\n                makePostReque" +
                    "stToAnswerMethod(request, questionPlayer, response, answerRequest);\n            " +
                    "};\n\n            setHeight();\n            setCustomStylesInQuestionPlayer();\n        " +
                    "});\n\n        function makePostRequestToAnswerMethod(request, questionPlayer, res" +
                    "ponse, answerRequest) {\n            questionPlayer.disableAnswering();\n           " +
                    " $.post('");
            // Answering is disabled while the post runs. On success, the first indicator with no
            // result class gets the correct or incorrect class, so indicators fill left to right,
            // one per answer. On failure, answering is re-enabled. Once the post is done, the
            // player moves to the next question and re-enables answering only while unanswered
            // questions remain.
            __output.Write(this.Url.Action("Answer", "Exam"));
            __output.Write("', request, function (answerResponse) {\n                if (answerResponse.l" +
                    "astanswerIsCorrect)\n                    $('.question-result')\n                     " +
                    "   .not(\".question-result-correct, .question-result-incorrect\")\n               " +
                    "         .first()\n                        .addClass(\"question-result-correct\");" +
                    "\n                else\n                    $('.question-result')\n                " +
                    "        .not(\".question-result-correct, .question-result-incorrect\")\n            " +
                    "            .first()\n                        .addClass(\"question-result-incorr" +
                    "ect\");\n\n                if (answerResponse.isFinished) {\n                    o" +
                    "nFinish();\n                    return;\n                }\n            })\n     " +
                    "           .fail(function (xhr) {\n                    questionPlayer.enableAnsweri" +
                    "ng();\n\n                    if (xhr.status !== 400 && xhr.status !== 500)\n        " +
                    "                xhr.responseText = 'Connection Error';\n                })\n        " +
                    "        .done(function () {\n                    questionPlayer.setNextQuestionIfE" +
                    "xists(answerRequest);\n                    if (!questionPlayer.areAllQuestionsAnswere" +
                    "d()) {\n                        questionPlayer.enableAnswering();\n                    }" +
                    "\n\n                    setHeight();\n                    setCustomStylesInQuestionPlay" +
                    "er();\n                });\n        };\n\n    </script>\n");
        }

        private void __BuildControl__bctrl_9(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_9);
        }

        /// <summary>
        /// Content footer: the line of per-question result indicators, built from Model.Results,
        /// that the answer script marks as answers come in.
        /// </summary>
        private void __Render__bctrl_10(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    ");
            Calvanex.Briefing.UI.QuestionLineExtensions.RenderQuestionsLine(((System.Web.Mvc.HtmlHelper)(this.Html)), this.Model.Results);
        }

        private void __BuildControl__bctrl_10(System.Web.UI.Control __ctrl) {
            __ctrl.SetRenderMethodDelegate(__Render__bctrl_10);
        }

        /// <summary>
        /// Base initialization runs first, then the content templates are registered, then the
        /// shared dependency list is attached.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.BuildContentTypes();
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        /// <summary>
        /// Returns a fixed constant, identical for every instance of this page type.
        /// </summary>
        public override int GetTypeHashCode() {
            return 2085476729;
        }
    }
}
