/*
 * Renders the collapsible header of one profile card as raw HTML written directly to the writer.
 * The outer div carries data attributes for the profile id, exam type, exam-access flag and a
 * search string built from the profile and its dates, and it starts with data-open set to false.
 * The header row holds six cells: profile, previous date, next date, progress, included courses
 * and an arrow icon. The two helpers write the repeated title and subtitle markup, and a fixed
 * divider string separates the cells. An empty content div with the collapse class follows the
 * row, and when the model has progress, a with-progress wrapper encloses everything.
 */
namespace Calvanex.Prepare.Views.StHome.ProfileCard {
    public class ProfileCardUserControl : Calvanex.Core.Mvc.CalvanexViewUserControl<Calvanex.Domain.Exam.NHibernate.Profiles.ProfileTableRowModel> {
        
        #region Initialization
        
        public ProfileCardUserControl() {
            this.AppRelativeVirtualPath = "~/Views/StHome/ProfileCard/ProfileCard.ascx";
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
        /// Written between each pair of the six header cells, so it appears five times per card.
        /// </summary>
        private const string HeaderDivider = "\n\n        <div class=\"calvanex-card-divider-vertical\"></div>\n\n        ";
        
        /// <summary>
        /// Opens a cell div and writes its title span but leaves the cell open. The caller must
        /// write the subtitle and then the closing div.
        /// </summary>
        private static void WriteCellTitle(System.Web.UI.HtmlTextWriter writer, string title) {
            writer.Write("<div class=\"calvanex-card-cell\">\n            <div class=\"calvanex-card-cell-title\">\n                <span>");
            writer.Write(title);
            writer.Write("</span>\n            </div>\n            ");
        }
        
        /// <summary>
        /// Writes a complete cell: the title from WriteCellTitle, a subtitle marked with
        /// search-content-mark, then the closing tags for both the subtitle and the cell.
        /// </summary>
        private static void WriteSearchableCell(System.Web.UI.HtmlTextWriter writer, string title, object value) {
            WriteCellTitle(writer, title);
            writer.Write("<div class=\"calvanex-card-cell-subtitle\" search-content-mark=\"\">\n                ");
            writer.Write(value);
            writer.Write("\n            </div>\n        </div>");
        }
        
        protected override void Render(System.Web.UI.HtmlTextWriter writer) {
            var model = this.Model;
            
            writer.Write("<div class=\"calvanex-card margin-bottom-20\" \r\n    data-card-profile-id=\"");
            writer.Write(model.ProfileId);
            writer.Write("\" \r\n    data-open=\"false\"\r\n    exam-type=\"");
            writer.Write(model.ExamType);
            writer.Write("\"\r\n    data-preparation-exam-access=\"");
            writer.Write(model.PreparationExamTestsAccess);
            writer.Write("\"\r\n    data-profile-search-content=\"");
            // Joins three values with single spaces. For example, Profile "A", NextDate "X" and
            // DatePassed "Y" give "A X Y". string.Format turns a null argument into an empty
            // string, so a null NextDate gives "A  Y".
            writer.Write(string.Format("{0} {1} {2}", model.Profile, model.NextDate, model.DatePassed));
            writer.Write("\">\n    ");
            // The closing tag for this wrapper is written at the end under the same IsHaveProgress
            // test. The two tests must stay in step, or the markup becomes unbalanced.
            if (model.IsHaveProgress) {
                writer.Write("<div class=\"with-progress\">\n    ");
            }
            
            // The profile cell is written inline rather than with WriteSearchableCell because the
            // unscheduled tag sits inside its subtitle.
            writer.Write("<div class=\"calvanex-card-row calvanex-card-header\">\n        <div class=\"calvanex-card-cell calvanex-card-cell-header-left\">\n            <div class=\"calvanex-card-cell-title\">\n                <span>");
            writer.Write(Calvanex.I18N.Calvanex.Prepare.Profile);
            writer.Write("</span>\n            </div>\n            <div class=\"calvanex-card-cell-subtitle\" search-content-mark=\"\">\n                ");
            writer.Write(model.Profile);
            writer.Write("\n                ");
            // Only the Unscheduled exam type gets the extra tag. Any other exam type shows just
            // the profile name.
            if (model.ExamType == Calvanex.Domain.Exam.ProfileExamType.Unscheduled) {
                writer.Write("<div class=\"profile-unscheduled-tag\"> \n                    ");
                writer.Write(Calvanex.I18N.Calvanex.Prepare.Unscheduled);
                writer.Write("\n                </div>\n                ");
            }
            writer.Write("</div>\n        </div>");
            
            writer.Write(HeaderDivider);
            WriteSearchableCell(writer, Calvanex.I18N.Calvanex.Prepare.PreviousExamDate, model.DatePassed);
            
            writer.Write(HeaderDivider);
            WriteSearchableCell(writer, Calvanex.I18N.Calvanex.Prepare.NextExamDate, model.NextDate);
            
            writer.Write(HeaderDivider);
            // Only the title helper is used here because the subtitle depends on progress. It is
            // either a bar and label both showing ReadinessPercentage, or an em dash.
            WriteCellTitle(writer, Calvanex.I18N.Calvanex.Prepare.Progress);
            if (model.IsHaveProgress) {
                writer.Write("<div class=\"calvanex-progress\">\n                <div class=\"progress\">\n                    <div class=\"progress-wrap\">\n                        <div class=\"progress-bar\" style=\"width: ");
                // The value goes out unchanged as the CSS width. For example, 40 becomes width:
                // 40%, and no clamping happens here.
                writer.Write(model.ReadinessPercentage);
                writer.Write("%;\"></div>\n                    </div>\n                </div>\n                <div class=\"calvanex-progress-label\">\n                    <span>");
                writer.Write(model.ReadinessPercentage);
                writer.Write("%</span>\n                </div>\n            </div>\n            ");
            } else {
                writer.Write("<div class=\"calvanex-card-cell-subtitle\">\n                &mdash;\n            </div>\n            ");
            }
            // Closes the cell that WriteCellTitle opened, whichever branch ran.
            writer.Write("</div>");
            
            writer.Write(HeaderDivider);
            WriteCellTitle(writer, Calvanex.I18N.Calvanex.Prepare.IncludedCourses);
            writer.Write("<div class=\"calvanex-card-cell-subtitle\">\n                <span id=\"courses-count-label\" class=\"calvanex-card-text-blue\">");
            // The label text comes ready-made from the model; no count is computed here.
            writer.Write(model.CoursesCountLabel);
            writer.Write("</span>\n            </div>\n        </div>");
            
            writer.Write(HeaderDivider);
            // Closes the header row, then writes the empty collapsed content container inside the
            // card.
            writer.Write("<div class=\"calvanex-card-cell calvanex-card-cell-center\">\n            <div class=\"calvanex-card-icon calvanex-card-icon-arrow\">\n            </div>\n        </div>\n    </div>\n\n    <div class=\"calvanex-card-content collapse\">\n    </div>\n    ");
            // Closes the with-progress wrapper opened at the start, under the same condition.
            if (model.IsHaveProgress) {
                writer.Write("</div>\n    ");
            }
            writer.Write("</div>");
        }
        #pragma warning disable 1591
        #endregion
    }
}
#pragma warning restore 1591
