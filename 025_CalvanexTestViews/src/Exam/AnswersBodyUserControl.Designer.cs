namespace Calvanex.Test.Views.Exam {
    using System;
    
    
    /// <summary>
    ///AnswersBodyUserControl
    ///</summary>
    public class AnswersBodyUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Test.ViewModels.RenderResultViewModel> {
        
        private static object __stringResource;
        
        private static int __autoHandlers;
        
        /// <summary>
        ///AnswersBodyUserControl Constructor
        ///</summary>
        public AnswersBodyUserControl() {
            this.AppRelativeVirtualPath = "~/Views/Exam/AnswersBody.ascx";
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

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            bool showInstruction = (!this.Model.IsPreshiftBriefing && !this.Model.ShowQuestionHelp)
                || (this.Model.IsPreshiftBriefing && !this.Model.PreshiftShowQuestionHelp);
            __output.Write("<div class=\"body\">\n    <table cellpadding=\"0\" cellspacing=\"0\">\n        <thead class=\"briefing-table-head\">\n" +
                    "            <tr>\n                <th style=\"width: 3%;\"><a>№</a></th>\n" +
                    "                <th style=\"width: 37%;\"><a>Вопрос</a></th>\n" +
                    "                <th style=\"width: 36%;\"><a>Ответ</a></th>\n" +
                    "                <th style=\"width: 9%;\"><a>Результат</a></th>\n                ");
            if (showInstruction) {
                __output.Write("<th style=\"width: 15%; text-align: center;\"><a>Инструкция</a></th>\n                ");
            }
            else {
                __output.Write("<th style=\"width: 15%; text-align: center;\"><a>Текст помощи</a></th>\n                ");
            }
            __output.Write("</tr>\n        </thead>\n        <tbody class=\"briefing-table-body\">\n            ");
            for (int index = 0; index < this.Model.Answers.Count; index++) {
                Calvanex.Briefing.Domain.Entities.GivenAnswer answer = this.Model.Answers[index];
                __output.Write("<tr>\n                <td style=\"text-align: center;\">");
                __output.Write(index + 1);
                __output.Write("</td>\n                <td class=\"question-td\">");
                Calvanex.Briefing.UI.GivenAnswerExtensions.RenderQuestionText(((System.Web.Mvc.HtmlHelper)(this.Html)), answer);
                __output.Write("</td>\n                <td>");
                Calvanex.Briefing.UI.GivenAnswerExtensions.RenderAnswerText(((System.Web.Mvc.HtmlHelper)(this.Html)), answer);
                __output.Write("</td>\n                <td style=\"text-align: center;\">\n                    ");
                if (answer.IsCorrect) {
                    __output.Write("<img src=\"");
                    __output.Write(this.Url.Content("~/Content/Images/briefing-answer-correct.png"));
                    __output.Write("\" alt=\"Правильный ответ\" />\n                    ");
                }
                else {
                    __output.Write("<img src=\"");
                    __output.Write(this.Url.Content("~/Content/Images/briefing-answer-incorrect.png"));
                    __output.Write("\" alt=\"Неправильный ответ\" />\n                    ");
                }
                __output.Write("</td>\n                <td style=\"text-align: center;\">\n                        ");
                if (showInstruction) {
                    __output.Write("<div class=\"briefing-answer-instruction-code\">&nbsp;</div>\n                            ");
                    Calvanex.Briefing.UI.GivenAnswerExtensions.RenderInstructionReference(((System.Web.Mvc.HtmlHelper)(this.Html)), answer);
                }
                else {
                    __output.Write("<img src=\"");
                    __output.Write(this.Url.Content("~/Content/Images/briefing-answer-help.png"));
                    __output.Write("\"\r\n                               alt=\"Текст помощи\"\r\n" +
                            "                               class=\"briefing-question-help\"\r\n" +
                            "                               onclick=\"openModalHelpText('");
                    __output.Write(answer.Id);
                    __output.Write("')\" />\n                        ");
                }
                __output.Write("</td>\n            </tr>\n            ");
            }
            __output.Write("</tbody>\n    </table>\n</div>\n\n<script type=\"text/javascript\">\n" +
                    "    function openModalHelpText(inswerId) {\n        $.post('");
            __output.Write(this.Url.Action("ShowQHelp"));
            __output.Write("', { answerId: inswerId }, function (help) {\n            pasteTitle('ТЕКСТ ПОМОЩИ');\n\n" +
                    "            if (help.search(/[А-яЁё]/) === -1) {\n                help = \"Текст помощи отсутствует\";\n            }\n" +
                    "            pasteBody(help);\n\n            $(\"#background\").css('display', 'block');\n        });\n    }\n</script>");
        }

        private void __BuildControlTree(AnswersBodyUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(__RenderTree);
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
