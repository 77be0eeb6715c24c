/*
 * Renders one course entry of a profile card. The left block holds an icon or image-class block,
 * the branch name with a tooltip, a row of value cells, a progress cell, the course name and an
 * optional row of actions. The right block holds a start-learning link or a disabled button, plus
 * an optional study time. Every link goes through Html.ActionLink with materialId and profileId
 * route values from the model, so the target action receives the entry being shown. Whether each
 * action is enabled depends on subscription expiry, the IsTrainig, PreparationExamTestsAccess and
 * IsQuestionnaire flags, the question and ticket counts, and Plugin.ActivateMobileAppTab.
 */
using System.Web.Mvc.Html;

namespace Calvanex.Prepare.Views.StHome.ProfileCard {
    public class ProfileCardItemUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Prepare.ViewModels.StHome.ProfileCard.ProfileCardItemViewModel> {
        
        #region Initialization
        
        public ProfileCardItemUserControl() {
            this.AppRelativeVirtualPath = "~/Views/StHome/ProfileCard/ProfileCardItem.ascx";
        }
        
        #endregion
        
        #region Properties
        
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
        
        #endregion
        
        #region Rendering
        
        /// <summary>
        /// Written after every value cell, including the last one before the progress cell, so the
        /// progress cell is also preceded by a divider.
        /// </summary>
        private const string RowDivider = "\n\n                <div class=\"calvanex-card-divider-vertical\"></div>\n\n                ";
        
        /// <summary>
        /// Base classes for the small inline icons. Each use appends a modifier class that names
        /// the specific icon.
        /// </summary>
        private const string SmallIconClass = "calvanex-card-icon calvanex-card-icon-small calvanex-card-icon-inline";
        
        /// <summary>
        /// Leaves the cell div open; the caller writes the subtitle and the closing tag.
        /// </summary>
        private static void WriteCellTitle(System.Web.UI.HtmlTextWriter writer, string title) {
            writer.Write("<div class=\"calvanex-card-cell\">\n                    <div class=\"calvanex-card-cell-title\">\n                        <span>");
            writer.Write(title);
            writer.Write("</span>\n                    </div>\n                    ");
        }
        
        /// <summary>
        /// Writes a complete cell. Each value reaches the writer as an object, so the user sees
        /// whatever text the writer produces for it.
        /// </summary>
        private static void WriteValueCell(System.Web.UI.HtmlTextWriter writer, string title, object value) {
            WriteCellTitle(writer, title);
            writer.Write("<div class=\"calvanex-card-cell-subtitle\">\n                        ");
            writer.Write(value);
            writer.Write("\n                    </div>\n                </div>");
        }
        
        /// <summary>
        /// When enabled, writes a coloured icon and a link to the Test action on the controller
        /// named by testKind. For example, testKind "ExpressTestOnCourse" targets that controller
        /// with the model's materialId and profileId. When disabled, writes the icon name plus
        /// "-gray" and the text as plain content in a calvanex-link-disable span.
        /// </summary>
        private void WriteTestLink(System.Web.UI.HtmlTextWriter writer, bool enabled, string iconName, string text, string testKind) {
            if (enabled) {
                writer.Write("<div class=\"" + SmallIconClass + " calvanex-card-icon-" + iconName + "\"></div>\n                            ");
                // ActionLink builds the whole anchor, including the route values, and HTML-encodes
                // the link text.
                writer.Write(this.Html.ActionLink(text, "Test",
                    new { controller = testKind, materialId = this.Model.MaterialId, profileId = this.Model.ProfileId },
                    new { @class = "calvanex-link" }));
                writer.Write("\n                        ");
            } else {
                writer.Write("<div class=\"" + SmallIconClass + " calvanex-card-icon-" + iconName + "-gray\"></div>\n                            <span class=\"calvanex-link-disable\">");
                writer.Write(text);
                writer.Write("</span>\n                        ");
            }
        }
        
        /// <summary>
        /// Unlike the test links, this cell is gated only by IsSubscriptionExpired. The active form
        /// puts MaterialId in a data-material-id attribute on a span, not on a link. Both branches
        /// leave a span open, which the shared closing write below closes.
        /// </summary>
        private void WriteMobileAppCell(System.Web.UI.HtmlTextWriter writer) {
            writer.Write("<div class=\"calvanex-card-cell\">\n                            <div class=\"calvanex-card-cell-text\">\n                                ");
            if (!this.Model.IsSubscriptionExpired) {
                writer.Write("<div class=\"" + SmallIconClass + " calvanex-card-icon-app-download\"></div>\n                                <span class=\"calvanex-link upload-course-mobile-app\" data-material-id=\"");
                writer.Write(this.Model.MaterialId);
                writer.Write("\">");
            } else {
                writer.Write("<div class=\"" + SmallIconClass + " calvanex-card-icon-app-download-disabled\"></div>\n                                <span class=\"calvanex-link-disable\">");
            }
            writer.Write(Calvanex.I18N.Calvanex.Prepare.UploadCourseMobileApp);
            writer.Write("</span>\n                            </div>\n                        </div>\n                    ");
        }
        
        private void WriteActions(System.Web.UI.HtmlTextWriter writer) {
            var model = this.Model;
            // canTest needs an active subscription with IsTrainig, PreparationExamTestsAccess and
            // IsQuestionnaire all false. Each link also needs its own count. For example,
            // QuestionsCount 5 with TicketsCount 0 enables the express test and greys out the mock
            // exam.
            bool canTest = !model.IsSubscriptionExpired && !model.IsTrainig && !model.PreparationExamTestsAccess && !model.IsQuestionnaire;
            
            writer.Write("<div class=\"calvanex-card-cell margin-top-15\">\n            <div class=\"calvanex-card-row calvanex-card-row-justify-start\">\n\n                <div class=\"calvanex-card-cell\">\n                    <div class=\"calvanex-card-cell-text\">\n                        ");
            WriteTestLink(writer, canTest && model.QuestionsCount > 0, "express-test", Calvanex.I18N.Calvanex.Prepare.TestingKnowledgeOfCourse, "ExpressTestOnCourse");
            writer.Write("</div>\n                </div>\n\n                <div class=\"calvanex-card-divider-vertical\"></div>\n                \n                <div class=\"calvanex-card-cell\">\n                    <div class=\"calvanex-card-cell-text\">\n                        ");
            WriteTestLink(writer, canTest && model.TicketsCount > 0, "test-exam", Calvanex.I18N.Calvanex.Prepare.MockExamForCourse, "Examing");
            writer.Write("</div>\n                </div>\n                    \n                ");
            // The mobile-app cell and its leading divider appear only under this flag; without it
            // the row holds just the two test cells.
            if (Plugin.ActivateMobileAppTab) {
                writer.Write("<div class=\"calvanex-card-divider-vertical\"></div>\n                ");
                WriteMobileAppCell(writer);
            }
            writer.Write("</div>\n        </div>\n        ");
        }
        
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            var model = this.Model;
            
            writer.Write("<div class=\"calvanex-card-item\">\n    <div class=\"calvanex-card-block-left calvanex-card-direction-vertical\">\n        <div class=\"calvanex-card-cell margin-bottom-15\">\n            <div class=\"calvanex-card-row\">\n                <div class=\"calvanex-card-cell first-cell\">\n                    <div class=\"row flex-no-wrap\">\n                        ");
            // Only a null Icon falls back to the placeholder div, whose class comes from
            // ImageClassName; any other value becomes an inline background-image URL.
            if (model.Icon != null) {
                writer.Write("<div class=\"calvanex-icon-big\" style=\"background-image: url('");
                writer.Write(model.Icon);
                writer.Write("')\"></div>\n                        ");
            } else {
                writer.Write("<div class=\"");
                writer.Write(model.ImageClassName);
                writer.Write("\"></div>\n                        ");
            }
            writer.Write("<div class=\"col ps-3 custom-tooltip flex-auto\">\n                            <div class=\"exam-area-value two-line-field-text\">");
            // BranchName is written twice, once in the visible field and once in the span inside
            // the custom-tooltip container.
            writer.Write(model.BranchName);
            writer.Write("</div>\n                            <img class=\"more-info-image\" src=\"/Content/Images/more_info_icon.svg\">\n                            <span>");
            writer.Write(model.BranchName);
            writer.Write("</span>\n                        </div>\n                    </div>\n                </div>\n\n                <div class=\"calvanex-card-divider\"></div>\n\n                ");
            
            WriteValueCell(writer, Calvanex.I18N.Calvanex.Prepare.ExamAreas, model.ExamAreaCode);
            writer.Write(RowDivider);
            WriteValueCell(writer, Calvanex.I18N.Calvanex.Prepare.CourseCode, model.CourseCode);
            writer.Write(RowDivider);
            // The value's text form is shown as it comes from the model; no formatting is applied
            // here.
            WriteValueCell(writer, Calvanex.I18N.Calvanex.Prepare.PreliminaryExam, model.IsPreliminaryExam);
            writer.Write(RowDivider);
            WriteValueCell(writer, Calvanex.I18N.Calvanex.Prepare.Exam, model.ExamAccess);
            writer.Write(RowDivider);
            
            // The progress subtitle follows the card header pattern: a bar and label both using
            // Progress, or an em dash when IsHaveProgress is false.
            WriteCellTitle(writer, Calvanex.I18N.Calvanex.Prepare.Progress);
            if (model.IsHaveProgress) {
                writer.Write("<div class=\"calvanex-progress\">\n                        <div class=\"progress\">\n                            <div class=\"progress-wrap\">\n                                <div class=\"progress-bar\" style=\"width: ");
                writer.Write(model.Progress);
                writer.Write("%;\"></div>\n                            </div>\n                        </div>\n                        <div class=\"calvanex-progress-label\">\n                            <span>");
                writer.Write(model.Progress);
                writer.Write("%</span>\n                        </div>\n                    </div>\n                    ");
            } else {
                writer.Write("<div class=\"calvanex-card-cell-subtitle\">\n                        &mdash;\n                    </div>\n                    ");
            }
            // Closes the progress cell, the value row and its wrapper cell before the course-name
            // cell starts.
            writer.Write("</div>\n            </div>\n        </div>\n        <div class=\"calvanex-card-cell\">\n            <div class=\"calvanex-card-cell-title\">\n                <span>");
            writer.Write(Calvanex.I18N.Calvanex.Prepare.CourseName);
            writer.Write("</span>\n            </div>\n            <div class=\"calvanex-card-cell-subtitle\">\n                ");
            writer.Write(model.CourseName);
            writer.Write("\n            </div>\n        </div>\n\n        ");
            
            // && binds tighter than ||, so ActivateMobileAppTab alone is enough to render the
            // actions row. Otherwise the row needs IsTrainig and PreparationExamTestsAccess false
            // and at least one question or ticket. IsQuestionnaire and subscription expiry are not
            // tested here, so the row can render with both test links greyed out by canTest.
            if (!model.IsTrainig && !model.PreparationExamTestsAccess && (model.QuestionsCount > 0 || model.TicketsCount > 0) || Plugin.ActivateMobileAppTab) {
                WriteActions(writer);
            }
            
            writer.Write("</div>\n\n    <div class=\"calvanex-card-divider\"></div>\n\n    <div class=\"calvanex-card-block-right calvanex-card-cell calvanex-card-cell-center\">\n        ");
            // An expired subscription replaces the link with a disabled anchor that has a lock
            // icon and no href.
            if (model.IsSubscriptionExpired) {
                writer.Write("<a class=\"btn calvanex-btn disabled\">\n                <i class=\"icon-lock-btn\"></i>\n                ");
                writer.Write(Calvanex.I18N.Calvanex.Prepare.StartLearning);
                writer.Write("\n            </a>\n        ");
            } else {
                // The ShowThemes action on the Content controller receives materialId, profileId
                // and examType, where examType comes from ProfileExamType.
                writer.Write(this.Html.ActionLink(Calvanex.I18N.Calvanex.Prepare.StartLearning, "ShowThemes",
                    new { controller = "Content", materialId = model.MaterialId, profileId = model.ProfileId, examType = model.ProfileExamType },
                    new { @class = "" }));
                writer.Write("\n        ");
            }
            // Study time needs both the global EnableUserTracking setting and a StudyTime value,
            // but the displayed text comes from StudyTimeAsString.
            if (JALNOTIX.Core.Properties.Settings.Default.EnableUserTracking && model.StudyTime.HasValue) {
                writer.Write("<div class=\"study-time-div\">\n\t\t\t<div class=\"study-time-container\">\n\t\t\t\t<div class=\"clock-icon-green\"></div>\n\t\t\t\t<span class=\"study-time\">");
                writer.Write(model.StudyTimeAsString);
                writer.Write("</span>\n\t\t\t</div>\n        </div>\n        ");
            }
            // Closes the right-hand block and then the card item div opened at the start.
            writer.Write("</div>\n</div>");
        }
        #pragma warning disable 1591
        #endregion
    }
}
#pragma warning restore 1591
