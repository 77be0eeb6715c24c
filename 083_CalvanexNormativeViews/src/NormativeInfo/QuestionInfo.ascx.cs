/*
 * Renders one question as an encoded heading above a table of its answers, showing each answer's
 * text and whether it is correct, with sorting and paging turned off. FrameworkInitialize sets
 * __RenderTree as the render delegate, so the heading and the table helper's output are both
 * written by that method.
 */
namespace Calvanex.Normative.Views.NormativeInfo {
    
    
    public class QuestionInfoUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Normative.ViewModels.QuestionInfoViewModel> {

        private static bool __initialized;

        private static object __stringResource;

        private static int __autoHandlers;

        public QuestionInfoUserControl() {
            this.AppRelativeVirtualPath = "~/Views/NormativeInfo/QuestionInfo.ascx";
            if (!__initialized) {
                __initialized = true;
            }
        }

        [System.Obsolete]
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

        /// <summary>
        /// Casts the context profile; if the configured profile is not a DefaultProfile, the cast
        /// throws InvalidCastException.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return (System.Web.Profile.DefaultProfile)this.Context.Profile;
            }
        }

        private void __RenderTree(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("<h1>");
            // The question text is HTML-encoded, so any markup in it shows as text instead of
            // being parsed by the browser.
            __output.Write(System.Web.HttpUtility.HtmlEncode(Model.Question));
            __output.Write("</h1>\n<div class=\"block\">\n\t");
            // Rows come from Model.TableData; the Text and Correct columns are bound by property
            // name, and Correct is drawn with the template whose id is answer-result.
            Calvanex.UI.Helpers.TableHelpers.Table(Html, new Calvanex.UI.Helpers.TableOptions {
                TableData = Model.TableData,
                OmitTemplates = true,
                Sorting = false,
                Paging = false,
                Columns = new[] {
                    new Calvanex.UI.Helpers.ColumnOptions("Text", Calvanex.I18N.Domain.Attempt.Answer, null, true, null),
                    new Calvanex.UI.Helpers.ColumnOptions("Correct", Calvanex.I18N.Domain.Attempt.AnswerCorrect, null, true, null) {
                        TemplateId = "answer-result"
                    }
                }
            });
            __output.Write("</div>\n");
        }

        private void __BuildControlTree(QuestionInfoUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }

        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
