/*
 * Serves a set of Knockout client-side templates as an MVC partial view. When the control renders,
 * it writes four script blocks of type text/html, each with an id that client code can name in a
 * template binding. FrameworkInitialize installs __RenderTree as the render delegate through
 * __BuildControlTree, so the markup comes from one fixed sequence of writes rather than from child
 * controls. Literal HTML fragments alternate with localized label strings, and one server-side
 * setting decides whether a study-time block is part of the material templates. All per-item
 * decisions, such as which links are active, are left to Knockout bindings evaluated in the
 * browser.
 */
namespace Calvanex.Views.Shared {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    
    /// <summary>
    /// View user control for the shared catalogue templates partial. Its rendering never reads the
    /// view's model; it only emits template markup and localized labels, so every instance produces
    /// the same text apart from the tracking setting and the current culture's resource values.
    /// </summary>
    public class CatalogueNewTemplatesUserControl : System.Web.Mvc.ViewUserControl {
        
        /// <summary>
        /// Shared by every instance; starts false and is set true by the first constructor call,
        /// after which it stays true for the life of the application domain.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Static object handed to SetStringResourcePointer in FrameworkInitialize; one value
        /// serves all instances.
        /// </summary>
        private static global::System.Object __stringResource;
        
        /// <summary>
        /// Backing store for AutoHandlers; static, so it is one value for the whole class.
        /// </summary>
        private static int __autoHandlers;
        
        /// <summary>
        /// Empty static constructor; the static fields keep their defaults of false, null and zero
        /// until the instance constructor or the AutoHandlers setter changes them.
        /// </summary>
        static CatalogueNewTemplatesUserControl() {
        }
        
        public CatalogueNewTemplatesUserControl() {
            // Sets the app-relative path the control reports for itself; the base control takes
            // its template source directory from it, so relative paths resolve against
            // ~/Views/Shared/.
            this.AppRelativeVirtualPath = "~/Views/Shared/CatalogueNewTemplates.ascx";
            // Only the first instance finds the shared flag false and flips it; every later
            // instance sees true and skips the assignment, so this block runs its body at most
            // once per check that sees false.
            if ((global::Calvanex.Views.Shared.CatalogueNewTemplatesUserControl.__initialized == false)) {
                global::Calvanex.Views.Shared.CatalogueNewTemplatesUserControl.__initialized = true;
            }
        }
        
        /// <summary>
        /// Marked obsolete. The getter and setter work on the static __autoHandlers field instead
        /// of per-instance state, so a value assigned through one instance is what every other
        /// instance returns.
        /// </summary>
        [System.ObsoleteAttribute()]
        protected override int AutoHandlers {
            get {
                return global::Calvanex.Views.Shared.CatalogueNewTemplatesUserControl.__autoHandlers;
            }
            set {
                global::Calvanex.Views.Shared.CatalogueNewTemplatesUserControl.__autoHandlers = value;
            }
        }
        
        /// <summary>
        /// Shortcut to the HttpApplication serving the current request, read from Context on each
        /// access; it needs a live request context to return anything.
        /// </summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        
        /// <summary>
        /// Returns the request's profile as DefaultProfile. Because this is an explicit cast, a
        /// null profile comes back as null and a profile object of any other type raises
        /// InvalidCastException.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Writes the control's whole output to __output in one fixed order:
        /// defaultMaterialNameTemplate, materialTemplate, nodeTemplate and nodeAndMaterialTemplate.
        /// Browsers do not execute script blocks of type text/html, so this markup stays inert
        /// until Knockout looks a template up by id. Each literal fragment stops inside an open
        /// element so the next localized label lands in it; any edit must keep tags and Knockout
        /// comment pairs balanced across these splits, because a lost closing comment breaks every
        /// template after it.
        /// </summary>
        private void __RenderTree(global::System.Web.UI.HtmlTextWriter __output, global::System.Web.UI.Control parameterContainer) {
            // defaultMaterialNameTemplate shows an item's code and name separated by a
            // non-breaking space. materialTemplate then opens a list item whose visibility follows
            // the item's visible value and starts its desktop layout block.
            __output.Write("<script id=\"defaultMaterialNameTemplate\" type=\"text/html\">\n	<span data-bind=" +
                    "\"text: code\"></span>&nbsp;<span data-bind=\"text: name\"></span>\n</script>\n\n<s" +
                    "cript id=\"materialTemplate\" type=\"text/html\">\n	<li class=\"material-li\" data-b" +
                    "ind=\"visible: visible\">\n		<div class=\"major-container material-block show-desk" +
                    "top\">\n			<div class=\"course-content-container\">\n				<div class=\"cour" +
                    "se-content container-fluid\">\n					<div class=\"row material-info-containe" +
                    "r\">\n						<div class=\"col col-exam-area material-info-part\">\n				" +
                    "			<div class=\"const-text\">");
            // Labels come from resource properties and are written verbatim between fragments; the
            // values beside them are filled in the browser from the bound item, not by the server.
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamArea);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"text: examArea\"> </" +
                    "div>\n						</div>\n						<div class=\"col col-course-code mate" +
                    "rial-info-part\">\n							<div class=\"const-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.CourseCode);
            // Code and name use html bindings while exam area and the preliminary-exam text use
            // text bindings, so only code and name are inserted as markup from the client data.
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"html: code\"" +
                    "></div>\n						</div>\n						<div class=\"col col-preliminary-ex" +
                    "am material-info-part\">\n							<div class=\"const-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.PreliminaryExam);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"text: hasPrep" +
                    "areExamStr\"></div>\n						</div>\n					</div>\n					<di" +
                    "v class=\"row\">\n						<div class=\"col col-course-name\">\n							<div cl" +
                    "ass=\"const-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.CourseName);
            // The red validation row appears only when the subscription is not expired and the
            // item has a required-courses message. The card row that follows is emitted only for
            // items that own a PreparationExamTestsAccess property, so items without it get no
            // test, mock-exam or download cells.
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"html: name\"></di" +
                    "v>\n						</div>\n					</div>\n					<div class=\"row valid" +
                    "ation-msg\" data-bind=\"if: !$root.IsSubscriptionExpired && hasRequiredCoursesCodesM" +
                    "essage\">\n						<div class=\"col col-course-name\">\n							<div c" +
                    "lass=\"const-text\" style=\"padding-top: 14px; color: #cc3333\" data-bind=\"html: require" +
                    "dCoursesCodesMessage\"></div>\n						</div>\n					</div>\n					" +
                    "<!-- ko if: $data.hasOwnProperty(\'PreparationExamTestsAccess\') -->\n						<" +
                    "div class=\"calvanex-card-cell margin-top-15\">\n							<div class=\"calvanex-card" +
                    "-row calvanex-card-row-justify-start\">\n								<div class=\"calvanex-card-" +
                    "cell\">\n									<div class=\"calvanex-card-cell-text\">\n										<!-- ko" +
                    " if: !$root.IsSubscriptionExpired() && !IsTraining && !PreparationExamTestsAccess && Q" +
                    "uestionsCount > 0  && !IsQuestionnaire -->\n											<div class=\"calvanex-card-icon o" +
                    "limp-card-icon-small calvanex-card-icon-inline calvanex-card-icon-express-test\"></div>\n		" +
                    "									<a class=\"calvanex-link\" data-bind=\"attr: { href: ExpressTestLink}\">");
            // The express-test link and its grayed twin sit in an if/ifnot pair on the same
            // expression, so exactly one of them renders. For example, with a live subscription,
            // not training, access false, not a questionnaire and QuestionsCount 0, the expression
            // is false and the disabled span shows instead of the link to ExpressTestLink.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.TestingKnowledgeOfCourse);
            __output.Write("</a>\n										<!-- /ko -->\n										<!-- ko ifnot: !$root.IsSu" +
                    "bscriptionExpired() && !IsTraining && !PreparationExamTestsAccess && QuestionsCount" +
                    " > 0 && !IsQuestionnaire -->\n											<div class=\"calvanex-card-icon calvanex-c" +
                    "ard-icon-small calvanex-card-icon-inline calvanex-card-icon-express-test-gray\"></div>\n										" +
                    "	<span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.TestingKnowledgeOfCourse);
            // The mock-exam pair repeats the same test with TicketsCount in place of
            // QuestionsCount; with TicketsCount 3 and every other term passing, the link to
            // TestExamLink renders, and with 0 the grayed span does.
            __output.Write("</span>\n										<!-- /ko -->\n									</div>\n								</div" +
                    ">\n								<div class=\"calvanex-card-divider-vertical\"></div>\n								<di" +
                    "v class=\"calvanex-card-cell\">\n									<div class=\"calvanex-card-cell-text\">\n									" +
                    "	<!-- ko if: !$root.IsSubscriptionExpired() && !IsTraining && !PreparationExamTestsA" +
                    "ccess && TicketsCount > 0 && !IsQuestionnaire -->\n											<div class=\"calvanex-card-i" +
                    "con calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-test-exam\"></div>\n" +
                    "											<a class=\"calvanex-link\" data-bind=\"attr: { href: TestExamLink}\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.MockExamForCourse);
            __output.Write("</a>\n										<!-- /ko -->\n										<!-- ko ifnot: !$root." +
                    "IsSubscriptionExpired() && !IsTraining && !PreparationExamTestsAccess && TicketsCou" +
                    "nt > 0 && !IsQuestionnaire -->\n											<div class=\"calvanex-card-icon ol" +
                    "imp-card-icon-small calvanex-card-icon-inline calvanex-card-icon-test-exam-gray\"></div>\n									" +
                    "		<span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.MockExamForCourse);
            // The divider and the download cell both depend on ActivateMobileAppTab, so the
            // divider never appears without the cell it separates. The afterRender hook calls
            // uploadCourseBtnFromTree once the cell is rendered. The span carries the item id and
            // the access flag as data attributes, the flag turned into the string 'true' or
            // 'false', so a true value writes data-preparation-exam-access="true".
            __output.Write("</span>\n										<!-- /ko -->\n									</div>\n								</div" +
                    ">\n								<!-- ko if: $root.ActivateMobileAppTab -->\n									<div cl" +
                    "ass=\"calvanex-card-divider-vertical\"></div>\n								<!-- /ko -->\n								<" +
                    "!-- ko if: $root.ActivateMobileAppTab -->\n									<div class=\"calvanex-card-c" +
                    "ell\" data-bind=\"template: { afterRender: uploadCourseBtnFromTree }\">\n									" +
                    "	<div class=\"calvanex-card-cell-text\">\n                                        <!-- ko ifno" +
                    "t: $root.IsSubscriptionExpired -->\n											<div class=\"calvanex-card-icon" +
                    " calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-app-download\"></div>\n										" +
                    "	<span class=\"calvanex-link upload-course-mobile-app\" data-bind=\"attr: { \'data-materia" +
                    "l-id\': id, \'data-preparation-exam-access\': PreparationExamTestsAccess ? \'true\' : \'fa" +
                    "lse\' }\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.UploadCourseMobileApp);
            // When the subscription has expired, the download entry is replaced by a disabled icon
            // and a non-link span with the same label; the ifnot/if pair on IsSubscriptionExpired
            // ensures exactly one version shows.
            __output.Write("</span>\n                                        <!-- /ko -->\n\n                   " +
                    "                     <!-- ko if: $root.IsSubscriptionExpired -->\n                        " +
                    "                    <div class=\"calvanex-card-icon calvanex-card-icon-small calvanex-card-ico" +
                    "n-inline calvanex-card-icon-app-download-disabled\"></div>\n                               " +
                    "             <span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.UploadCourseMobileApp);
            // The action button has three outcomes. With an expired subscription, a disabled
            // button with a lock icon shows. Otherwise, a required-courses message gives a locked
            // button with the exam label. In all remaining cases, a clickable button calls
            // toCourseClick.
            __output.Write("</span>\n                                        <!-- /ko -->\n										</div>\n" +
                    "									</div>\n								<!-- /ko -->\n							</div>\n						</div>\n			" +
                    "		<!-- /ko -->\n				</div>\n				<div class=\"button-container\">\n					<p" +
                    ">\n                    <!-- ko if: $root.IsSubscriptionExpired -->\n						<a cla" +
                    "ss=\"btn calvanex-btn disabled\">\n							<i class=\"icon-lock-btn\"></i>\n							<!-- k" +
                    "o if: $data.hasOwnProperty(\'PreparationExamTestsAccess\') -->");
            // In the expired case the StartLearning label is written only for preparation items,
            // so any other item gets a disabled button holding just the lock icon.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.StartLearning);
            __output.Write("\n							<!-- /ko -->\n						</a>\n                    <!-- /ko -->\n             " +
                    "       <!-- ko ifnot: $root.IsSubscriptionExpired -->\n						<!-- ko if: $d" +
                    "ata.hasRequiredCoursesCodesMessage -->\n							<a class=\"btn calvanex-btn disable" +
                    "d\">\n								<i class=\"icon-lock-btn\"></i>\n								");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamTextButton);
            // The clickable button is reached only when the subscription is live and no
            // required-courses message exists; its label depends on the item kind below.
            __output.Write("\n							</a>\n						<!-- /ko -->\n						<!-- ko ifnot: $data.hasRequire" +
                    "dCoursesCodesMessage -->\n							<a data-bind=\"click: toCourseClick\" class=\"btn " +
                    "calvanex-btn material-link\">\n								<!-- ko if: $data.hasOwnProperty(\'Preparation" +
                    "ExamTestsAccess\') -->");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.StartLearning);
            // For items without PreparationExamTestsAccess the label follows locked: a locked item
            // shows the show-result text, any other the exam text.
            __output.Write("\n								<!-- /ko -->\n								<!-- ko ifnot: $data.hasOwnPropert" +
                    "y(\'PreparationExamTestsAccess\') -->\n									<!-- ko if: $data.locked -->");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ShowResult);
            __output.Write("\n									<!-- /ko -->\n									<!-- ko ifnot: $data.locked -->");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamTextButton);
            __output.Write("\n									<!-- /ko -->\n								<!-- /ko -->\n						   </a>\n						<!-- /ko -->\n       " +
                    "             <!-- /ko -->\n					</p>\n					");
            // Evaluated on the server at each render. When the tracking setting is false, the
            // study-time block is left out of the template text, so the browser cannot show study
            // time whatever the item holds. When it is true, the block still appears only if
            // StudyTimeAsString is truthy, so an empty string hides it.
            if (JALNOTIX.Core.Properties.Settings.Default.EnableUserTracking) {
                __output.Write("\n					<!-- ko if: $data.StudyTimeAsString -->\n                    <div class=\"stu" +
                        "dy-time-div\">\n						<div class=\"study-time-container\">\n							<div cl" +
                        "ass=\"clock-icon-green\"></div>\n							<span class=\"study-time\" data-bind" +
                        "=\"text: StudyTimeAsString\"></span>\n						</div>\n                    </div>" +
                        "\n					<!-- /ko -->");
            }
            // A second copy of the material block for narrow screens, marked show-mobile and
            // starting with d-none. It lays the same fields out in stacked rows and has no
            // validation-message row. Its link and button conditions are written out again rather
            // than shared, so a change to the desktop conditions does not reach this copy unless
            // made here too.
            __output.Write("\n				</div>\n			</div>\n		</div>\n\n		<div class=\"major-container material-" +
                    "block show-mobile margin-bottom-15 d-none\">\n			<div class=\"course-content-conta" +
                    "iner\">\n				<div class=\"course-content margin-bottom-15\">\n					<div class" +
                    "=\"row material-info-container mobile-container margin-bottom-15\">\n						<di" +
                    "v>\n							<div class=\"const-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamArea);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"text: examArea\"> </" +
                    "div>\n						</div>\n						<div>\n							<div class=\"const-tex" +
                    "t\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.CourseCode);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"html: code\"></div>" +
                    "\n						</div>\n					</div>\n					<div class=\"row material-info-c" +
                    "ontainer margin-bottom-15\">\n						<div>\n							<div class=\"const-te" +
                    "xt\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.PreliminaryExam);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"text: hasPrepareE" +
                    "xamStr\"></div>\n						</div>\n					</div>\n					<div class=\"row" +
                    "\">\n						<div class=\"col-course-name\">\n							<div class=\"const-tex" +
                    "t\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.CourseName);
            // Unlike the desktop copy, there is no vertical divider between the express-test and
            // mock-exam cells, and the later cells carry margin-top-15 so they stack with spacing.
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"html: name\"></div" +
                    ">\n						</div>\n					</div>\n				</div>\n				<!-- ko if: $d" +
                    "ata.hasOwnProperty(\'PreparationExamTestsAccess\') -->\n				<div class=\"calvanex-c" +
                    "ard-cell margin-top-15\">\n					<div class=\"calvanex-card-row calvanex-card-row-jus" +
                    "tify-start\">\n						<div class=\"calvanex-card-cell\">\n							<div clas" +
                    "s=\"calvanex-card-cell-text\">\n								<!-- ko if: !$root.IsSubscriptionExpired" +
                    "() && !IsTraining && !PreparationExamTestsAccess && QuestionsCount > 0  && !IsQuesti" +
                    "onnaire -->\n								<div class=\"calvanex-card-icon calvanex-card-icon-smal" +
                    "l calvanex-card-icon-inline calvanex-card-icon-express-test\"></div>\n								<a clas" +
                    "s=\"calvanex-link\" data-bind=\"attr: { href: ExpressTestLink}\">");
            // Same express-test condition as the desktop copy, including the IsQuestionnaire term,
            // so both layouts agree on when the link is active.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.TestingKnowledgeOfCourse);
            __output.Write("</a>\n								<!-- /ko -->\n								<!-- ko ifnot: !$root.Is" +
                    "SubscriptionExpired() && !IsTraining && !PreparationExamTestsAccess && QuestionsCou" +
                    "nt > 0 && !IsQuestionnaire -->\n								<div class=\"calvanex-card-icon ol" +
                    "imp-card-icon-small calvanex-card-icon-inline calvanex-card-icon-express-test-gray\"></div>\n" +
                    "								<span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.TestingKnowledgeOfCourse);
            __output.Write("</span>\n								<!-- /ko -->\n							</div>\n						</div>" +
                    "\n\n						<div class=\"calvanex-card-cell margin-top-15\">\n							<div class=\"" +
                    "calvanex-card-cell-text\">\n								<!-- ko if: !$root.IsSubscriptionExpired()" +
                    " && !IsTraining && !PreparationExamTestsAccess && TicketsCount > 0 && !IsQuestionnai" +
                    "re -->\n								<div class=\"calvanex-card-icon calvanex-card-icon-small calvanex-ca" +
                    "rd-icon-inline calvanex-card-icon-test-exam\"></div>\n								<a class=\"calvanex-link\" " +
                    "data-bind=\"attr: { href: TestExamLink}\">");
            // Same mock-exam condition as the desktop copy, tested on TicketsCount.
            __output.Write(Calvanex.I18N.Calvanex.Prepare.MockExamForCourse);
            __output.Write("</a>\n								<!-- /ko -->\n								<!-- ko ifnot: !$root.I" +
                    "sSubscriptionExpired() && !IsTraining && !PreparationExamTestsAccess && TicketsCoun" +
                    "t > 0 && !IsQuestionnaire -->\n								<div class=\"calvanex-card-icon calvanex" +
                    "-card-icon-small calvanex-card-icon-inline calvanex-card-icon-test-exam-gray\"></div>\n						" +
                    "		<span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.MockExamForCourse);
            // The mobile download cell uses the same afterRender hook and data attributes as the
            // desktop one, so uploadCourseBtnFromTree runs once per rendered copy of the cell.
            __output.Write("</span>\n								<!-- /ko -->\n							</div>\n						</div>\n\n					" +
                    "<!-- ko if: $root.ActivateMobileAppTab -->\n						<div class=\"calvanex-card-" +
                    "divider-vertical  margin-top-15\"></div>\n					<!-- /ko -->\n					<!-- " +
                    "ko if: $root.ActivateMobileAppTab -->\n						<div class=\"calvanex-card-cell  ma" +
                    "rgin-top-15\" data-bind=\"template: { afterRender: uploadCourseBtnFromTree }\">\n						" +
                    "	<div class=\"calvanex-card-cell-text\">\n                            <!-- ko ifnot: $root" +
                    ".IsSubscriptionExpired -->\n								<div class=\"calvanex-card-icon calvanex-c" +
                    "ard-icon-small calvanex-card-icon-inline calvanex-card-icon-app-download\"></div>\n								" +
                    "<span class=\"calvanex-link upload-course-mobile-app\" data-bind=\"attr: { \'data-material-i" +
                    "d\': id, \'data-preparation-exam-access\': PreparationExamTestsAccess ? \'true\' : \'false\'" +
                    " }\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.UploadCourseMobileApp);
            __output.Write("</span>\n                            <!-- /ko -->\n\n                            <!-- ko if: $" +
                    "root.IsSubscriptionExpired -->\n                                <div class=\"calvanex-car" +
                    "d-icon calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-app-download-disabl" +
                    "ed\"></div>\n                                <span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.UploadCourseMobileApp);
            __output.Write("</span>\n                            <!-- /ko -->\n							</div>\n						</div>\n					<!-- /ko -->\n" +
                    "					</div>\n				</div>\n				<!-- /ko -->\n				<div class=\"button-container\"" +
                    ">\n					<p>\n					<!-- ko if: $root.IsSubscriptionExpired -->\n						<a class=\"btn calvanex-btn disabled\">\n							<i class=\"icon-lock-btn\"></i>\n							<!" +
                    "-- ko if: $data.hasOwnProperty(\'PreparationExamTestsAccess\') -->");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.StartLearning);
            // The mobile button logic repeats the desktop three-way choice: expired, then
            // required-courses message, then the clickable toCourseClick button.
            __output.Write("\n							<!-- /ko -->\n						</a>\n					<!-- /ko -->\n					<!-- ko ifnot: $root.IsSubscri" +
                    "ptionExpired -->\n						<!-- ko if: $data.hasRequiredCoursesCodesMessage -->" +
                    "\n						<a class=\"btn calvanex-btn disabled\">\n							<i class=\"icon-lock" +
                    "-btn\"></i>\n							<span>");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamTextButton);
            // Mobile button labels are wrapped in span elements, while the desktop copy writes the
            // text directly inside the anchor.
            __output.Write("</span>\n						</a>\n						<!-- /ko -->\n						<!-- ko ifnot: $data.ha" +
                    "sRequiredCoursesCodesMessage -->\n						<a data-bind=\"click: toCourseClick\"" +
                    " class=\"btn calvanex-btn material-link\">\n							<!-- ko if: $data.hasOwnProperty(\'Pr" +
                    "eparationExamTestsAccess\') -->\n							<span>");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.StartLearning);
            // As in the desktop copy, non-preparation items show the show-result label when locked
            // and the exam label otherwise.
            __output.Write("</span>\n							<!-- /ko -->\n							<!-- ko ifnot: $data.hasOwnPrope" +
                    "rty(\'PreparationExamTestsAccess\') -->\n							<!-- ko if: $data.locked -->\n			" +
                    "				<span>");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ShowResult);
            __output.Write("</span>\n							<!-- /ko -->\n							<!-- ko ifnot: $data.locked -->\n" +
                    "							<span>");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamTextButton);
            __output.Write("</span>\n							<!-- /ko -->\n							<!-- /ko -->\n						</a>" +
                    "\n						<!-- /ko -->\n					<!-- /ko -->\n					</p>\n					");
            // The same server-side tracking switch as the desktop block, read again so both
            // layouts include or omit study time together.
            if (JALNOTIX.Core.Properties.Settings.Default.EnableUserTracking) {
                __output.Write("\n					<!-- ko if: $data.StudyTimeAsString -->\n					<div class=\"study-tim" +
                        "e-div\">\n						<div class=\"study-time-container\">\n							<div class=\"c" +
                        "lock-icon-green\"></div>\n							<span class=\"study-time\" data-bind=\"text:" +
                        " StudyTimeAsString\"></span>\n						</div>\n					</div>\n					<!-- /k" +
                        "o -->");
            }
            // Closes materialTemplate and writes nodeTemplate, a collapsible group. The chevron
            // and the name both call $root.toggleExpand. The icon is either a background image
            // from GetIcon/ plus IconFileName when useCustomIcon is set, so IconFileName a.png
            // gives url('GetIcon/a.png'), or a div whose class comes from branchImgClasses. The
            // body is visible only while expanded, and unless dynamicContent is set it renders
            // templateData through the template named by the node's template value, which lets
            // groups nest.
            __output.Write("\n				</div>\n			</div>\n			<div class=\"material-block-divider\"></div>\n		</div>\n\n" +
                    "	</li>\n</script>	\n\n<script id=\"nodeTemplate\" type=\"text/html\">\n	<div class=\"course" +
                    "-block\" data-bind=\"visible: visible\">\n		<div class=\"block-header\">\n			<table" +
                    ">\n				<tr>\n					<td rowspan=\"2\"><div class=\"calvanex-icon\" data-bind=\"cs" +
                    "s: { \'chevron-down\': expanded(), \'chevron-right\': !expanded() }, click: $root.toggle" +
                    "Expand\"></div></td>\n					<!-- ko if: useCustomIcon -->\n						<td rowspan" +
                    "=\"2\"><div class=\"calvanex-icon calvanex-icon-branch\" data-bind=\"style: { backgroundImage : \'u" +
                    "rl(\\\'GetIcon/\' + IconFileName + \'\\\')\' }\"></div></td>					\n					<!-- /ko -->" +
                    "\n					<!-- ko ifnot: useCustomIcon -->\n						<td rowspan=\"2\"><div data" +
                    "-bind=\"attr: { \'class\': branchImgClasses }\"></div></td>\n					<!-- /ko -->\n\n					<td" +
                    "><div class=\"col block-name\" data-bind=\"text: name, click: $root.toggleExpand\"></div><" +
                    "/td>\n				</tr>\n				<tr>\n					<td><div class=\"col exam-count\" data" +
                    "-bind=\"text: examCountStr, css: { \'expanded-block\': expanded() }\"></div></td>\n				</" +
                    "tr>\n			</table>\n		</div>\n\n		<div class=\"course-body\" data-bind=\"visible: ex" +
                    "panded\">\n			<!-- ko ifnot: dynamicContent -->\n				<ul data-bind=\"template: { " +
                    "name: template, foreach: templateData }\" class=\"material-container\"></ul>\n			<!-- /k" +
                    "o -->\n		</div>\n	</div>\n</script>\n\n<script id=\"nodeAndMaterialTemplate\" type=\"text/html" +
                    "\">\n	<!-- ko if: $data.hasOwnProperty(\'examArea\') -->\n	<li class=\"material-li\" data-bind" +
                    "=\"visible: visible\">\n		<div class=\"major-container material-block\" data-bind=\"css: listIt" +
                    "emClass\">\n			<div class=\"course-content-container\">\n				<div class=\"course-c" +
                    "ontent container-fluid\">\n					<div class=\"row material-info-container\">\n						" +
                    "<div class=\"col col-exam-area material-info-part\">\n							<div class=\"const-te" +
                    "xt\">");
            // Material branch of nodeAndMaterialTemplate, chosen when the item owns an examArea
            // property; it shows the same fields as the desktop material block, with the
            // container's classes also taken from listItemClass.
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamArea);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"text: examArea\"> </div" +
                    ">\n						</div>\n						<div class=\"col col-course-code material-inf" +
                    "o-part\">\n							<div class=\"const-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.CourseCode);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"html: code\"></div>" +
                    "\n						</div>\n						<div class=\"col col-preliminary-exam material-inf" +
                    "o-part\">\n							<div class=\"const-text\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.PreliminaryExam);
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"text: hasPrepareE" +
                    "xamStr\"></div>\n						</div>\n					</div>\n					<div class=\"row\">" +
                    "\n						<div class=\"col col-course-name\">\n							<div class=\"const-te" +
                    "xt\">");
            __output.Write(Calvanex.I18N.Calvanex.Exam.CourseName);
            // In this branch the express-test and mock-exam conditions have no IsQuestionnaire
            // term. A questionnaire with questions or tickets therefore gets active links here,
            // while materialTemplate shows them grayed out.
            __output.Write("</div>\n							<div class=\"value-text\" data-bind=\"html: name\"></div>\n	" +
                    "					</div>\n					</div>\n					<div class=\"row validation-msg\"" +
                    " data-bind=\"if: !$root.IsSubscriptionExpired && hasRequiredCoursesCodesMessage\">\n				" +
                    "		<div class=\"col col-course-name\">\n							<div class=\"const-text\" styl" +
                    "e=\"padding-top: 14px; color: #cc3333\" data-bind=\"html: requiredCoursesCodesMessage\"></di" +
                    "v>\n						</div>\n					</div>\n					<!-- ko if: $data.hasOwnPropert" +
                    "y(\'PreparationExamTestsAccess\') -->\n						<div class=\"calvanex-card-cell margi" +
                    "n-top-15\">\n							<div class=\"calvanex-card-row calvanex-card-row-justify-start\">\n" +
                    "								<div class=\"calvanex-card-cell\">\n									<div class=\"calvanex-car" +
                    "d-cell-text\">\n										<!-- ko if: !$root.IsSubscriptionExpired() && !IsTraining &&" +
                    " !PreparationExamTestsAccess && QuestionsCount > 0 -->\n											<div class=\"calvanex-car" +
                    "d-icon calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-express-test\"></div>\n			" +
                    "								<a class=\"calvanex-link\" data-bind=\"attr: { href: ExpressTestLink}\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.TestingKnowledgeOfCourse);
            __output.Write("</a>\n										<!-- /ko -->\n										<!-- ko ifnot: !$root.IsSub" +
                    "scriptionExpired() && !IsTraining && !PreparationExamTestsAccess && QuestionsCount >" +
                    " 0 -->\n											<div class=\"calvanex-card-icon calvanex-card-icon-smal" +
                    "l calvanex-card-icon-inline calvanex-card-icon-express-test-gray\"></div>\n											" +
                    "<span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.TestingKnowledgeOfCourse);
            __output.Write("</span>\n										<!-- /ko -->\n									</div>\n								" +
                    "</div>\n								<div class=\"calvanex-card-divider-vertical\"></div>\n					" +
                    "			<div class=\"calvanex-card-cell\">\n									<div class=\"calvanex-card-cell-t" +
                    "ext\">\n										<!-- ko if: !$root.IsSubscriptionExpired() && !IsTraining &" +
                    "& !PreparationExamTestsAccess && TicketsCount > 0 -->\n											<div class=\"calvanex-card-" +
                    "icon calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-test-exam\"></div>\n						" +
                    "					<a class=\"calvanex-link\" data-bind=\"attr: { href: TestExamLink}\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.MockExamForCourse);
            __output.Write("</a>\n										<!-- /ko -->\n										<!-- ko ifnot: !$root.IsSubs" +
                    "criptionExpired() && !IsTraining && !PreparationExamTestsAccess && TicketsCount > 0 -->\n								" +
                    "			<div class=\"calvanex-card-icon calvanex-card-icon-small calvanex-card-icon-inline calvanex-" +
                    "card-icon-test-exam-gray\"></div>\n											<span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.MockExamForCourse);
            // Download cell of this branch, matching the desktop material block: shown only when
            // ActivateMobileAppTab is set, and switched to a disabled span when the subscription
            // has expired.
            __output.Write("</span>\n										<!-- /ko -->\n									</div>\n								" +
                    "</div>\n								<!-- ko if: $root.ActivateMobileAppTab -->\n			" +
                    "						<div class=\"calvanex-card-divider-vertical\"></div>\n								<!-- /ko -->\n								<!" +
                    "-- ko if: $root.ActivateMobileAppTab -->\n									<div class=\"calvanex-card-ce" +
                    "ll\" data-bind=\"template: { afterRender: uploadCourseBtnFromTree }\">\n										<" +
                    "div class=\"calvanex-card-cell-text\">\n                                        <!-- ko ifnot" +
                    ": $root.IsSubscriptionExpired -->\n											<div class=\"calvanex-card-ic" +
                    "on calvanex-card-icon-small calvanex-card-icon-inline calvanex-card-icon-app-download\"></div>\n" +
                    "											<span class=\"calvanex-link upload-course-mobile-app\" data-bind=\"" +
                    "attr: { \'data-material-id\': id, \'data-preparation-exam-access\': PreparationExamTestsA" +
                    "ccess ? \'true\' : \'false\' }\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.UploadCourseMobileApp);
            __output.Write("</span>\n                                        <!-- /ko -->\n\n                   " +
                    "                     <!-- ko if: $root.IsSubscriptionExpired -->\n                        " +
                    "                    <div class=\"calvanex-card-icon calvanex-card-icon-small calvanex-card-ico" +
                    "n-inline calvanex-card-icon-app-download-disabled\"></div>\n                               " +
                    "             <span class=\"calvanex-link-disable\">");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.UploadCourseMobileApp);
            // This branch ends after its button container: it has no study-time block and no
            // separate mobile copy.
            __output.Write("</span>\n                                        <!-- /ko -->\n										</div>\n									</div>\n								<!-- " +
                    "/ko -->\n							</div>\n						</div>\n					<!-- /ko -->\n				</div>\n				<div" +
                    " class=\"button-container\">\n					<p>\n                    <!-- ko if: $root.IsSubsc" +
                    "riptionExpired -->\n						<a class=\"btn calvanex-btn disabled\">\n							<i class=" +
                    "\"icon-lock-btn\"></i>\n							<!-- ko if: $data.hasOwnProperty(\'Preparatio" +
                    "nExamTestsAccess\') -->");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.StartLearning);
            // Same three-way button choice as materialTemplate: expired, then required-courses
            // message, then the clickable toCourseClick button.
            __output.Write("\n							<!-- /ko -->\n						</a>\n                    <!-- /ko -->" +
                    "\n                    <!-- ko ifnot: $root.IsSubscriptionExpired -->\n						<!-" +
                    "- ko if: $data.hasRequiredCoursesCodesMessage -->\n							<a class=\"btn calvanex-btn" +
                    " disabled\">\n								<i class=\"icon-lock-btn\"></i>\n								");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamTextButton);
            __output.Write("\n							</a>\n						<!-- /ko -->\n						<!-- ko ifnot: $data.hasRequire" +
                    "dCoursesCodesMessage -->\n							<a data-bind=\"click: toCourseClick\" class=\"btn " +
                    "calvanex-btn material-link\">\n								<!-- ko if: $data.hasOwnProperty(\'Preparation" +
                    "ExamTestsAccess\') -->");
            __output.Write(Calvanex.I18N.Calvanex.Prepare.StartLearning);
            // Non-preparation items again pick show-result or exam text from locked.
            __output.Write("\n								<!-- /ko -->\n								<!-- ko ifnot: $data.hasOwnProperty(\'Pre" +
                    "parationExamTestsAccess\') -->\n									<!-- ko if: $data.locked -->");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ShowResult);
            __output.Write("\n									<!-- /ko -->\n									<!-- ko ifnot: $data.locked -->");
            __output.Write(Calvanex.I18N.Calvanex.Exam.ExamTextButton);
            // Closes the material branch and emits the group branch for items without examArea,
            // whose markup repeats nodeTemplate. One foreach can therefore hold both groups and
            // materials, and a change to group layout has to be made in both templates to keep
            // them alike.
            __output.Write("\n									<!-- /ko -->\n								<!-- /ko -->\n						   </a>\n						<!-- /ko " +
                    "-->\n                    <!-- /ko -->\n					</p>\n				</div>\n			</div>\n	" +
                    "	</div>\n	</li>\n	<!-- /ko -->\n	<!-- ko ifnot: $data.hasOwnProperty(\'examArea\') -->\n	<div class" +
                    "=\"course-block\" data-bind=\"visible: visible\">\n		<div class=\"block-header\">\n			<table" +
                    ">\n				<tr>\n					<td rowspan=\"2\"><div class=\"calvanex-icon\" data-bind=\"cs" +
                    "s: { \'chevron-down\': expanded(), \'chevron-right\': !expanded() }, click: $root.toggle" +
                    "Expand\"></div></td>\n					<!-- ko if: useCustomIcon -->\n						<td rowspan" +
                    "=\"2\"><div class=\"calvanex-icon calvanex-icon-branch\" data-bind=\"style: { backgroundImage : \'u" +
                    "rl(\\\'GetIcon/\' + IconFileName + \'\\\')\' }\"></div></td>					\n					<!-- /ko -->" +
                    "\n					<!-- ko ifnot: useCustomIcon -->\n						<td rowspan=\"2\"><div data" +
                    "-bind=\"attr: { \'class\': branchImgClasses }\"></div></td>\n					<!-- /ko -->\n\n					<td" +
                    "><div class=\"col block-name\" data-bind=\"text: name, click: $root.toggleExpand\"></div><" +
                    "/td>\n				</tr>\n				<tr>\n					<td><div class=\"col exam-count\" data" +
                    "-bind=\"text: examCountStr, css: { \'expanded-block\': expanded() }\"></div></td>\n				</" +
                    "tr>\n			</table>\n		</div>\n\n		<div class=\"course-body\" data-bind=\"visible: ex" +
                    "panded\">\n			<!-- ko ifnot: dynamicContent -->\n				<ul data-bind=\"template: { " +
                    "name: template, foreach: templateData }\" class=\"material-container\"></ul>\n			<!-- /k" +
                    "o -->\n		</div>\n	</div>\n	<!-- /ko -->\n</script>");
        }
        
        /// <summary>
        /// Binds this instance's __RenderTree as the render delegate of the given control.
        /// FrameworkInitialize passes the control itself, so rendering its children means running
        /// the writes above.
        /// </summary>
        private void __BuildControlTree(global::Calvanex.Views.Shared.CatalogueNewTemplatesUserControl __ctrl) {
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderTree));
        }
        
        /// <summary>
        /// Runs the base initialization first, then registers the string resource pointer, then
        /// builds the tree. The render delegate is in place before any rendering because the
        /// framework calls this hook during control setup.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Passes the shared static resource object with an offset of 0 to the base control.
            base.SetStringResourcePointer(global::Calvanex.Views.Shared.CatalogueNewTemplatesUserControl.__stringResource, 0);
            this.__BuildControlTree(this);
        }
    }
}
