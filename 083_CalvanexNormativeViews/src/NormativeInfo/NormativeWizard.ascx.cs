/*
 * Renders the normative summary: a heading, a table with the question and section counts, show and
 * hide links, and a catalogue tree of the model's items whose question tables are fetched from the
 * GetQuestions action for the current normative. FrameworkInitialize installs __RenderTree as the
 * render delegate, so all of the markup, the catalogue helper's output and an inline jQuery script
 * come from that one method. The script finds the catalogue's view model through jQuery data and
 * expands or collapses every node.
 */
namespace Calvanex.Normative.Views.NormativeInfo {
    
    
    public class NormativeWizardUserControl : System.Web.Mvc.ViewUserControl<Calvanex.Normative.ViewModels.NormativeEditViewModel> {

        private static bool __initialized;

        private static object __stringResource;

        private static int __autoHandlers;

        public NormativeWizardUserControl() {
            this.AppRelativeVirtualPath = "~/Views/NormativeInfo/NormativeWizard.ascx";
            if (!__initialized) {
                __initialized = true;
            }
        }

        /// <summary>
        /// Backed by a static field, so a value set through one instance is seen by every instance
        /// of this control.
        /// </summary>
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
            __output.Write(Calvanex.I18N.Calvanex.NormativeTest.ContentHeader);
            __output.Write("</h1>\n<div class=\"block\" id='normative-content'> \n\t<table class=\"form-table\" style=\"margin-bottom: 6px;\">\n\t\t<tr class=\"first\">\n\t\t\t<th>");
            __output.Write(Calvanex.I18N.Calvanex.NormativeTest.NumberQuestionsInStandard);
            __output.Write(":</th>\n\t\t\t<td>");
            __output.Write(Model.QuestionsCount);
            __output.Write("</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<th>");
            __output.Write(Calvanex.I18N.Calvanex.NormativeTest.NumberSectionsInStandard);
            __output.Write(":</th>\n\t\t\t<td>");
            __output.Write(Model.ItemsCount);
            __output.Write("</td>\n\t\t</tr>\n\t\t<tr>\n\t\t\t<td colspan=\"2\">\n\t\t\t\t<a href=\"#\" id=\"expand-headings\">");
            __output.Write(Calvanex.I18N.Calvanex.NormativeTest.Show);
            __output.Write("</a><span>&nbsp;/&nbsp;</span><a href=\"#\" id=\"collapse-headings\">");
            __output.Write(Calvanex.I18N.Calvanex.NormativeTest.Hide);
            __output.Write("</a>\n\t\t\t</td>\n\t\t</tr>\n\t</table>\t\n\t\t\n     ");
            // The tree starts expanded, with checkboxes and highlighting; each node's questions
            // load from GetQuestions with this normative's id and are drawn with the
            // questionsTableTemplate template.
            Calvanex.UI.LearningCenter.Helpers.CatalogueHelpers.Catalogue(Html, new Calvanex.UI.LearningCenter.Helpers.CatalogueOptions {
                TreeData = Model.Items,
                TemplateEngine = Calvanex.UI.Helpers.TemplateEngines.Native,
                DynamicContentUrl = Url.Action("GetQuestions", new { normativeId = Model.NormativeId }),
                DynamicContentTemplate = "questionsTableTemplate",
                InitialExpanded = true,
                ShowCheckBoxes = true,
                Highlighting = true
            });
            // The click handler passes true only for the expand link and false for the collapse
            // link, does nothing when no view model is stored on the catalogue element, and
            // returns false so the '#' href does not navigate.
            __output.Write("</div>\n\n<script type=\"text/javascript\">\n$(function() {\n    $('#expand-headings, #collapse-headings').on('click', function () {\n\t\tvar model = $('#normative-current .catalogue').data('viewModel');\n\t\tif (model) \n\t\t\tmodel.expandAll($(this).attr('id') === 'expand-headings');\n\t\n\t\treturn false;\n\t})\n})\t\n</script>\t\n\t\t");
        }

        private void __BuildControlTree(NormativeWizardUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }

        /// <summary>
        /// Base initialization runs first and the render delegate is set afterwards, so rendering
        /// goes through __RenderTree.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
