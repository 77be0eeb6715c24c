/*
 * Renders the group exam list inside the CabinetLayout master page. The constructor sets the
 * page's virtual path. The first instance of the type also wraps the dependency list for the
 * master and for this page's own markup. FrameworkInitialize builds the control tree, which
 * registers two content templates: Briefing_Css with a fixed style block, and Briefing_Content,
 * whose render delegate writes the table when the page renders. The table puts the model's
 * UnscheduledItems in WorkerName order, with one heading row per worker followed by numbered rows
 * of that worker's exam titles. A closing script starts the table widget with grouping off and
 * hides every element with class panel.
 */
using System.Linq;

namespace Calvanex.Cabinet.Views.Cabinet {
    public class ExamsForGroupPage : System.Web.Mvc.ViewPage<Calvanex.Cabinet.ViewModels.CabinetExamsViewModel>, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        private static object __stringResource;
        private static object __fileDependencies;
        private static int __autoHandlers;
        /// <summary>
        /// Static flag shared by every instance of this type, so the dependency array is wrapped
        /// only by the first page constructed and later instances reuse __fileDependencies.
        /// </summary>
        private static bool __initialized = false;
        public ExamsForGroupPage() {
            base.AppRelativeVirtualPath = "~/Views/Cabinet/ExamsForGroup.aspx";
            if (!__initialized) {
                string[] dependencies = new string[] {
                        "/Views/Shared/CabinetLayout.master",
                        "~/Views/Cabinet/ExamsForGroup.aspx"};
                // Stored statically and handed to AddWrappedFileDependencies in
                // FrameworkInitialize, so the page depends on both the master file and its own
                // markup.
                __fileDependencies = base.GetWrappedFileDependencies(dependencies);
                __initialized = true;
            }
        }

        /// <summary>
        /// The value lives in a static field, so setting it on one instance changes it for all
        /// instances of this page type.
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

        protected System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if Context.Profile holds an object that
        /// is not a DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        private void __BuildControlTree(ExamsForGroupPage __ctrl) {
            // The master page file is set before any content template is added, because each
            // template fills a placeholder of that master.
            this.MasterPageFile = "/Views/Shared/CabinetLayout.master";
            this.InitializeCulture();
            // The literal controls added through the parser hold the whitespace that lies between
            // the content blocks.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" "));
            // Each name passed to AddContentTemplate is the ID of the master's content placeholder
            // that the template fills.
            this.AddContentTemplate("Briefing_Css", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_11)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\n"));
            this.AddContentTemplate("Briefing_Content", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControl__bctrl_12)));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n"));
        }

        private void __BuildControl__bctrl_11(System.Web.UI.Control __ctrl) {
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // The first cell of each body row gets width 1%, so the number column shrinks to its
            // content and the title column takes the rest.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\n\t<style>\n        .table { margin-top: 60px; }\n        .table table { border-collapse: collapse; border-color: #c1c8ce; }\n\t\t.table td h1 { margin-bottom: 0; font-size: 20pt; }\n\t\t.table td h2 { text-align: left; }\n\t\t.table .briefing-table-body tr td:first-of-type { width: 1% }\n\t</style>\n"));
        }

        /// <summary>
        /// Runs only at render time through the delegate set in __BuildControl__bctrl_12, so Model
        /// is read while the page renders and not while the tree is built.
        /// </summary>
        private void __Render__bctrl_12(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write("\n    <h1>Для прохождения доступны проверки знаний</h1>\n    <div class=\"st" +
                    "ep\" style=\"text-align: center;\">\n        <span class=\"inscription\">Войдите в р" +
                    "ежиме персонального инструктажа</span>\n    </div>\n\n\t<div class=\"table" +
                    "\" style=\"max-height: 874px; overflow: hidden;\">\n\t\t<div class=\"body\">\n\t\t" +
                    "\t<table cellpadding=\"0\" cellspacing=\"0\">\t\t\t\t\n\t\t\t\t<tbody class=\"brief" +
                    "ing-table-body\">\n\t\t\t\t\t");

            // Sorted with the default string comparer, so workers "B" and "A" render as A first.
            // Two entries with the same WorkerName still give two separate heading rows.
            foreach (var schedule in base.Model.UnscheduledItems.OrderBy(i => i.WorkerName)) {

                __output.Write("<tr class=\"grouping\">\n\t\t\t\t\t\t\t<td colspan=\"2\">\n\t\t\t\t\t\t\t\t" +
                        "<h1>");


                // Encoded, so a name containing < or & shows as text instead of becoming markup.
                __output.Write(System.Web.HttpUtility.HtmlEncode(schedule.WorkerName));

                __output.Write("</h1>\n\t\t\t\t\t\t\t</td>\n\t\t\t\t\t\t</tr>\n\t\t\t\t\t  ");

                // Reset for each worker, so numbering restarts in every group: a worker with three
                // exams shows 1, 2, 3, and the next worker starts again at 1.
                int num = 1;
                foreach (var exam in schedule.Exams) {

                    __output.Write("<tr>\n\t\t\t\t\t\t\t\t<td>\n\t\t\t\t\t\t\t\t\t<h2>");

                    // Post-increment writes the current value first, so the first row of a group
                    // shows 1.
                    __output.Write(num++);

                    __output.Write("</h2>\n\t\t\t\t\t\t\t\t</td>\n\t\t\t\t\t\t\t\t<td>\n\t\t\t\t\t\t\t\t" +
                            "\t<h2>");

                    __output.Write(System.Web.HttpUtility.HtmlEncode(exam.Title));

                    __output.Write("</h2>\n\t\t\t\t\t\t\t\t</td>\n\t\t\t\t\t\t\t</tr>\n\t\t\t\t\t\t  ");
                }
            }
            // Closes the tbody, table and both divs. The script then runs on document ready,
            // applies the table plugin with grouping disabled and adds class hidden to .panel
            // elements.
            __output.Write("</tbody>\n\t\t\t</table>\n\t\t</div>\n\t</div>\n<script type=\"text/javasc" +
                    "ript\">\n    $(function() {\n        $(\'.table\').table({ grouping: false });\n " +
                    "       $(\".panel\").addClass(\"hidden\");\n    });\n</script>\n");
        }

        private void __BuildControl__bctrl_12(System.Web.UI.Control __ctrl) {
            // Rendering of the content placeholder goes to __Render__bctrl_12 instead of child
            // controls.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__bctrl_12));
        }

        /// <summary>
        /// The base class is initialised first. The string resource pointer is set before the tree
        /// is built, and the file dependencies are added last.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(__stringResource, 0);
            this.__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
        }

        public override int GetTypeHashCode() {
            return 35324336;
        }
    }
}
