/*
 * Renders a notification email as HTML by filling placeholder tags in resource templates. Build
 * renders the header, content and footer fragments in that order and puts them together into the
 * layout's content tag. The content part fills the legend, then the per-person blocks, then the
 * epilogue, and each block nests exam fragments filled from a fresh copy of the Exam resource.
 * Colours and spacing follow the header theme, the content theme and each exam's overdue flag, and
 * labels come from the localized I18N strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Footer;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header;
using Calvanex.Notification.Email.Scheduler.EmailBuilders.Helpers;
using I18N = Calvanex.Notification.Email.Scheduler.I18N;
using Resources = Calvanex.Notification.Email.Scheduler.Properties.Resources;

namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Builders
{
    /// <summary>
    /// Has no state besides constants, so one instance can build any number of emails.
    /// </summary>
    public class EmailBuilder : IEmailBuilder
    {
        #region Константы

        /// <summary>
        /// Blue and Red colour header backgrounds, point markers and overdue dates; the Lite
        /// variants tint a block's name row, red when any of its exams is overdue.
        /// </summary>
        private const string Blue = "#2d89dc";
        private const string BlueLite = "#e1f5fe";
        private const string Red = "#ff1744";
        private const string RedLite = "#fce4ec";

        /// <summary>
        /// Placeholder in the layout that receives the joined header, content and footer markup.
        /// Every tag here is filled with Replace, which substitutes all occurrences, so a tag
        /// repeated in a resource gets the same value everywhere.
        /// </summary>
        private const string ContentTag = "{Content}";

        //Header
        private const string TitleTag = "{Title}";
        private const string AppealTag = "{Appeal}";
        private const string PrologueTag = "{Prologue}";
        private const string SubTitleTag = "{SubTitle}";
        private const string BgColorTag = "{BgColor}";

        //Content
        private const string LegendTag = "{Legend}";
        private const string BlocksTag = "{Blocks}";
        private const string ContentEpilogueTag = "{ContentEpilogue}";
        private const string EpilogueTag = "{Epilogue}";
        private const string ContentStyleTag = "{ContentStyle}";
        /// <summary>
        /// Top margin applied only under the Default theme, where no legend precedes the blocks.
        /// </summary>
        private const string ContentStyle = "margin-top: 20px;";

        //Блок
        private const string BlockFullNameTag = "{BlockFullName}";
        private const string ExamsTag = "{Exams}";
        private const string FullNameTitleTag = "{FullNameTitle}";
        private const string FullNameTag = "{FullName}";
        private const string FullNameColorTag = "{FullNameColor}";

        //Проверки
        private const string NameTitleTag = "{NameTitle}";
        private const string NameTag = "{Name}";
        private const string TypeTitleTag = "{TypeTitle}";
        private const string TypeTag = "{Type}";
        private const string NextDateTitleTag = "{NextDateTitle}";
        private const string NextDateTag = "{NextDate}";
        private const string ExamCauseTag = "{ExamCause}";
        private const string CauseTitleTag = "{CauseTitle}";
        private const string CauseTag = "{Cause}";
        private const string ExamHrTag = "{ExamHr}";

        //Балы
        private const string ExamPointTag = "{ExamPoint}";
        private const string PointColorTag = "{PointColor}";
        private const string ExamTableStyleTag = "{ExamTableStyle}";
        /// <summary>
        /// Exam cell style under the Points theme: top alignment and 12px right padding. Other
        /// themes get ExamTableStyleEmpty with zero padding.
        /// </summary>
        private const string ExamTableStyle = "vertical-align: top; padding: 0px 12px 0px 0px;";
        private const string ExamTableStyleEmpty = "padding: 0px;";

        //Footer
        private const string RowsTag = "{Rows}";

        //Легенда
        private const string NextBriefingTag = "{NextBriefing}";
        /// <summary>
        /// Filled in the Legend resource with localized labels, only under the Points theme.
        /// </summary>
        private const string OvedueBriefingTag = "{OvedueBriefing}";

        #endregion

        /// <summary>
        /// Header, Content with its Blocks, and Footer with its Rows must all be set; a null one
        /// throws NullReferenceException when it is dereferenced.
        /// </summary>
        public string Build(Templates.IEmailTemplate template)
        {
            var contentEmail = new StringBuilder()
                .Append(GetHeader(template.Header))
                .Append(GetContent(template))
                .Append(GetFooter(template.Footer))
                .ToString();
            // The fragments are joined first and inserted with a single Replace into the layout.
            return new StringBuilder(Resources.Layout).Replace(ContentTag, contentEmail).ToString();
        }

        /// <summary>
        /// Функция для создания шапки письма
        /// </summary>
        /// <param name="header">Модель заголовка</param>
        private string GetHeader(IEmailHeader header)
        {
            // Stays empty if HeaderTheme holds a value other than Blue or Red, leaving the
            // background colour blank.
            var color = "";
            switch (header.HeaderTheme)
            {
                case HeaderTheme.Blue:
                    color = Blue;
                    break;
                case HeaderTheme.Red:
                    color = Red;
                    break;
            }
            return new StringBuilder(Resources.Header)
                .Replace(TitleTag, header.Title)
                .Replace(AppealTag, header.Appeal)
                .Replace(PrologueTag, header.Prologue)
                .Replace(SubTitleTag, header.SubTitle)
                .Replace(BgColorTag, color)
                .ToString();
        }

        /// <summary>
        /// Функция для создания основного содержимого письма
        /// </summary>
        /// <param name="template"></param>
        private string GetContent(Templates.IEmailTemplate template)
        {
            // Legend, blocks and epilogue each fill their own tags in this one Content copy;
            // BuildLegend also sets the content style tag.
            var content = new StringBuilder(Resources.Content);
            BuildLegend(content, template.Content);
            BuildBlocks(content, template);
            BuildEpilogue(content, template.Content);
            return content.ToString();
        }

        /// <summary>
        /// Функция для создания подвала письма
        /// </summary>
        /// <param name="footer">Модель подвала</param>
        private string GetFooter(IEmailFooter footer)
        {
            // Each row becomes its own paragraph. An empty Rows list leaves the footer's rows tag
            // empty, and a null list throws in the foreach.
            var rows = new StringBuilder();
            foreach (var row in footer.Rows)
            {
                rows.Append("<p>").Append(row).Append("</p>");
            }
            return new StringBuilder(Resources.Footer).Replace(RowsTag, rows.ToString()).ToString();
        }

        /// <summary>
        /// Default: no legend and a top margin is added. Points: legend with the next and overdue
        /// briefing labels and no extra margin. Any other enum value leaves both tags unreplaced.
        /// </summary>
        private void BuildLegend(StringBuilder contentEmail, IEmailContent content)
        {
            switch (content.ContentTheme)
            {
                case ContentTheme.Default:
                    contentEmail.Replace(LegendTag, string.Empty);
                    contentEmail.Replace(ContentStyleTag, ContentStyle);
                    break;
                case ContentTheme.Points:
                    contentEmail.Replace(LegendTag, Resources.Legend
                        .Replace(NextBriefingTag, I18N.Email.NextBriefing)
                        .Replace(OvedueBriefingTag, I18N.Email.OvedueBriefing));
                    contentEmail.Replace(ContentStyleTag, string.Empty);
                    break;
            }
        }

        private void BuildBlocks(StringBuilder contentEmail, Templates.IEmailTemplate template)
        {
            var blocksEmail = new StringBuilder();
            // Marks that the worker sub-header has already been inserted, so it appears at most
            // once per email.
            var isOverdue = false;

            foreach (var block in template.Content.Blocks)
            {
                // Only for WorkerOverdueTemplate, a blue sub-header with the worker prologue and
                // subtitle goes before the first block whose first exam is not overdue. Example:
                // blocks whose first exams are overdue, overdue, not, not get one sub-header,
                // between the second and third. Only the first exam is checked, and an empty Exams
                // list makes First() throw.
                if (template is Templates.WorkerOverdueTemplate)
                {
                    if (!block.Exams.First().IsOverdue && !isOverdue)
                    {
                        blocksEmail.Append(Resources.ContentSubHeader
                            .Replace(PrologueTag, I18N.Email.PrologueWorker)
                            .Replace(SubTitleTag, I18N.Email.SubTitleWorker)
                            .Replace(BgColorTag, Blue));
                        isOverdue = true;
                    }
                }

                // A block is tinted red if any of its exams is overdue, even when its first is
                // not.
                var bgcolor = block.Exams.Any(e => e.IsOverdue)
                    ? RedLite
                    : BlueLite;
                // A fresh copy of the Block resource per block keeps each block's tags
                // independent.
                StringBuilder blockEmail = new StringBuilder(Resources.Block);
                BuildBlockFullName(blockEmail, block.FullName, bgcolor, template.Content.ContentTheme);
                BuildBlockExams(blockEmail, block.Exams, template.Content.ContentTheme);
                blocksEmail.Append(blockEmail);
            }
            contentEmail.Replace(BlocksTag, blocksEmail.ToString());
        }

        private void BuildBlockFullName(StringBuilder block, string fullName, string color,
            ContentTheme contentTheme)
        {
            var blockFullName = new StringBuilder();
            // The name row appears only under the Points theme and with a non-empty name;
            // otherwise its tag is removed.
            if (!string.IsNullOrEmpty(fullName) && contentTheme != ContentTheme.Default)
            {
                blockFullName
                    .Append(Resources.BlockFullName)
                    .Replace(FullNameColorTag, color)
                    .Replace(FullNameTitleTag, I18N.Email.FullNameTitle)
                    .Replace(FullNameTag, fullName);
            }

            block.Replace(BlockFullNameTag, blockFullName.ToString());
        }

        private void BuildBlockExams(StringBuilder block, IList<Exam> examsList, ContentTheme contentTheme)
        {
            var exams = new StringBuilder();
            for (var i = 0; i < examsList.Count; ++i)
            {
                var exam = examsList[i];
                // Overdue dates are wrapped in red together with a days-past line.
                var nextDate = GetDateString(exam.NextDate, exam.IsOverdue, Red);
                var examEmail = new StringBuilder(Resources.Exam)
                    .Replace(NameTitleTag, I18N.Email.NameTitle)
                    .Replace(NameTag, exam.Name)
                    .Replace(TypeTitleTag, I18N.Email.TypeTitle)
                    .Replace(TypeTag, exam.Type)
                    .Replace(NextDateTitleTag, I18N.Email.NextDateTitle)
                    .Replace(NextDateTag, nextDate);

                // A null, empty or single-dash cause counts as no cause and drops the cause row.
                if (!string.IsNullOrEmpty(exam.Cause) && exam.Cause != "-")
                {
                    examEmail.Replace(ExamCauseTag, Resources.ExamCause
                        .Replace(CauseTitleTag, I18N.Email.CauseTitle)
                        .Replace(CauseTag, exam.Cause));
                }
                else
                {
                    examEmail.Replace(ExamCauseTag, string.Empty);
                }

                // Separator between exams but not after the last: with three exams the first two
                // get ExamHr and the third gets none.
                if (i + 1 < examsList.Count)
                {
                    examEmail.Replace(ExamHrTag, Resources.ExamHr);
                }
                else
                {
                    examEmail.Replace(ExamHrTag, string.Empty);
                }

                // Points theme adds a marker, red for an overdue exam and blue otherwise, plus the
                // padded cell style. Other themes get no marker and zero padding.
                if (contentTheme == ContentTheme.Points)
                {
                    examEmail.Replace(ExamPointTag, Resources.ExamPoint
                        .Replace(PointColorTag, exam.IsOverdue ? Red : Blue));
                    examEmail.Replace(ExamTableStyleTag, ExamTableStyle);
                }
                else
                {
                    examEmail.Replace(ExamPointTag, string.Empty);
                    examEmail.Replace(ExamTableStyleTag, ExamTableStyleEmpty);
                }

                exams.Append(examEmail);
            }

            block.Replace(ExamsTag, exams.ToString());
        }

        /// <summary>
        /// Returns an empty string for a missing date and the plain formatted date when not
        /// overdue. When overdue it returns a span in the given colour holding the date, a line
        /// break and the ChangePast text.
        /// </summary>
        private string GetDateString(DateTime? dateNullable, bool isOverdue, string color = "")
        {
            var dateString = new StringBuilder();
            if (!dateNullable.HasValue)
            {
                dateString.Append("");
            }
            else
            {
                var date = dateNullable.Value;
                if (isOverdue)
                {
                    // Days past is the whole-day part of now minus the date, truncated. A date 3
                    // days and 5 hours ago gives 3, and a date late yesterday seen early this
                    // morning gives 0.
                    dateString
                        .Append($"<span style=color:{color};>")
                        .Append(EmailHelpers.GetFormatedDate(date))
                        .Append("<br>")
                        .Append(string.Format(I18N.Email.ChangePast, (DateTime.Now - date).Days))
                        .Append("</span>");
                }
                else
                {
                    dateString.Append(EmailHelpers.GetFormatedDate(date));
                }
            }
            return dateString.ToString();
        }

        private void BuildEpilogue(StringBuilder contentEmail, IEmailContent content)
        {
            // The epilogue wrapper is added only for a non-empty epilogue; otherwise the tag is
            // removed.
            var epilogue = !string.IsNullOrEmpty(content.Epilogue)
                ? Resources.Epilogue.Replace(EpilogueTag, content.Epilogue)
                : string.Empty;
            contentEmail.Replace(ContentEpilogueTag, epilogue);
        }
    }
}
