/*
 * Renders archived test attempts that match a filter into one printable HTML file in a temp
 * folder, and reopens such files for reading. RenderToFile pulls attempts from a disconnected
 * repository one page at a time. It creates the file when the first non-empty page arrives,
 * appends one filled employee block per attempt, and writes the footer last. Each block starts
 * from a resource template whose tags are replaced with localized labels and attempt data; the
 * question rows are built per task by a separate template. The new file's path passes from
 * CreateFileWithTopTemplate to RenderToFile's return through the _filePath field.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Calvanex.Domain.Exam.Archive;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Services;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Properties;
using JALNOTIX.Core.Security;

namespace Calvanex.Domain.Exam.NHibernate.Archive
{
    public class ProtocolTestResultReportRender : IProtocolTestResultReportRender
    {
        /// <summary>
        /// Placeholders in the resource templates. Each tag is wrapped in braces, so a short tag
        /// such as {Company} or {EmployeeFullName} never matches inside {CompanyLabel} or
        /// {EmployeeFullNameLabel}, whatever order the Replace calls run in.
        /// </summary>
        private const string _pageTitleTag = "{PageTitle}";
        private const string _printBtnTag = "{PrintBtn}";
        private const string _employeeFullNameTitleTag = "{EmployeeFullNameTitle}";
        private const string _companyLabelTag = "{CompanyLabel}";
        private const string _companyTag = "{Company}";
        private const string _appointmentLabelTag = "{AppointmentLabel}";
        private const string _appointmentTag = "{Appointment}";
        private const string _materialFullNameLabelTag = "{MaterialFullNameLabel}";
        private const string _materialFullNameTag = "{MaterialFullName}";
        private const string _knowledgeControlReasonLabelTag = "{KnowledgeControlReasonLabel}";
        private const string _knowledgeControlReasonTag = "{KnowledgeControlReasonName}";
        private const string _startTimeLabelTag = "{StartTimeLabel}";
        private const string _startTimeTag = "{StartTime}";
        private const string _finishTimeLabelTag = "{FinishTimeLabel}";
        private const string _finishTimeTag = "{FinishTime}";
        private const string _ticketNumberLabelTag = "{TicketNumberLabel}";
        private const string _ticketNumberTag = "{TicketNumber}";
        private const string _questionTableTitleTag = "{QuestionTableTitle}";
        private const string _answerTableTitleTag = "{AnswerTableTitle}";
        private const string _answerStatusTableTitleTag = "{AnswerStatusTableTitle}";
        private const string _protocolQuestionsTag = "{ProtocolQuestions}";
        private const string _maxErrorsCountLabelTag = "{MaxErrorsCountLabel}";
        private const string _maxErrorsCountTag = "{MaxErrorsCount}";
        private const string _errorsCountLabelTag = "{ErrorsCountLabel}";
        private const string _errorsCountTag = "{ErrorsCount}";
        private const string _testResultLabelTag = "{TestResultLabel}";
        private const string _testResultTag = "{TestResult}";
        private const string _withoutViolationsTag = "{WithoutViolations}";
        private const string _responsibleFullNameLabelTag = "{ResponsibleFullNameLabel}";
        private const string _responsibleFullNameTag = "{ResponsibleFullName}";
        private const string _employeeFullNameLabelTag = "{EmployeeFullNameLabel}";
        private const string _employeeFullNameTag = "{EmployeeFullName}";
        private const string _employeeFullNameSignatureTag = "{EmployeeFullNameSignature}";
        private const string _numberTag = "{Number}";
        private const string _questionTag = "{Question}";
        private const string _questionMainImgTag = "{QuestionMainImg}";
        private const string _answerTag = "{Answer}";
        private const string _answerStatusTag = "{AnswerStatus}";
        /// <summary>
        /// Underscore line printed for the responsible person or the ticket number when the attempt
        /// supplies neither.
        /// </summary>
        private const string _emptySignature = "__________________________________";
        /// <summary>
        /// Printed in place of a finish time that is null.
        /// </summary>
        private const string _emptyField = "-";
        /// <summary>
        /// Two divs, one forcing a page break after and one before. They are written between
        /// attempts when results are split by pages.
        /// </summary>
        private const string _pageBreakTag = "<div style=\"page-break-after: always;\">&nbsp;</div>\n" +
                                              "<div style = \"page-break-before: always;\" > &nbsp;</div>\n";

        /// <summary>
        /// Static, so one lock covers every instance of the renderer.
        /// </summary>
        private static readonly object _lock = new object();

        /// <summary>
        /// Set only when CreateFileWithTopTemplate makes a file, and read by RenderToFile's return.
        /// Each file creation on this instance overwrites it.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// Writes every matching attempt into one new HTML file and returns its path.
        /// filter.AttemptIds must be non-null, because the loop condition reads its Count. If an
        /// exception escapes, the finally block still closes the writer.
        /// </summary>
        public string RenderToFile(ArchiveResultFilter filter, bool splitResultsByPages)
        {
            // A new repository and connection are built on every call.
            var repo = new DisconnectedAttemptsRepository(new JALNOTIX.Core.Data.NHibernate.NativeDbConnectionBasedOnSessionManager());
            var entriesCount = 0;
            // Paging starts at Skip 0 and takes ArchiveResultTakeCount attempts per page.
            var repositoryParams = new AttemptsRepositoryParams { Filter = filter, Skip = 0, Take = Settings.Default.ArchiveResultTakeCount };
            ICollection<AttemptSchema> results;
            StreamWriter sw = null;
            try
            {
                // The loop stops once as many entries have been read as there are requested ids,
                // or when a page comes back empty. With 250 ids and Take 100, the pages hold 100,
                // 100 and 50, so entriesCount reaches 250 and the loop ends after the third page.
                // With zero ids, only the first page is read.
                do
                {
                    results = repo.GetAll(repositoryParams);
                    entriesCount += results.Count;

                    // The file is opened only when the first entries arrive. If every page is
                    // empty, no file is created and nothing is written.
                    if (entriesCount > 0 && sw == null)
                    {
                        sw = CreateFileWithTopTemplate();
                    }

                    // Moves the window forward; with Take 100, Skip runs 0, 100, 200 and so on.
                    repositoryParams.Skip += repositoryParams.Take;

                    // entriesCount exceeds results.Count only after an earlier page contributed
                    // rows. So the break goes between pages and never before the first one.
                    if (splitResultsByPages && results.Count > 0 && entriesCount > results.Count)
                    {
                        // sw cannot be null here, because a non-empty page has already caused the
                        // file to be created.
                        sw.Write(_pageBreakTag);
                    }

                    // The null-conditional skips writing while no file exists, as on an empty
                    // first page.
                    sw?.Write(FillPrintEmployeeTemplate(results, splitResultsByPages));
                }
                while (entriesCount < repositoryParams.Filter.AttemptIds.Count && results.Count != 0);
                // The footer is written only when a file was created.
                sw?.Write(Properties.Resources.ProtocolPrintPageFooterTemplate);
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
            return _filePath;
        }

        /// <summary>
        /// Opens a rendered file for shared, read-only access. The name is joined to the same temp
        /// folder that CreateFileWithTopTemplate writes into. The name goes through one
        /// SecurityBarriers check, and the combined path plus the folder go through the other,
        /// before File.Open runs.
        /// </summary>
        public Stream OpenSourcesStream(string fileName)
        {
            SecurityBarriers.NotAllowedSchemasInFilenameSecurityBarrier(fileName);

            var parentDirName = Path.Combine(Path.GetTempPath(), Settings.Default.ProtocolPrintTempFolderName);
            var filePath = Path.Combine(parentDirName, fileName);

            SecurityBarriers.AllowedFilePathsSecurityBarrier(filePath, parentDirName);

            return File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        /// <summary>
        /// Creates the output file, writes the top template into it, and hands the open writer to
        /// the caller, who must close it. It also stores the path in _filePath.
        /// </summary>
        private StreamWriter CreateFileWithTopTemplate()
        {
            var directoryForFiles = Path.Combine(Path.GetTempPath(), Settings.Default.ProtocolPrintTempFolderName);

            // The lock covers the existence check and the directory creation together, across all
            // instances.
            lock (_lock)
            {
                if (!Directory.Exists(directoryForFiles))
                {
                    Directory.CreateDirectory(directoryForFiles);
                }
            }

            // The GUID gives every render its own file name, so parallel renders in the shared
            // folder do not collide.
            var fileName = $"{Settings.Default.ProtocolPrintTempFileName}{Guid.NewGuid()}.html";

            _filePath = Path.Combine(directoryForFiles, fileName);
            // The writer opens in append mode with Encoding.Default; the unique name means the
            // file starts empty.
            var sw = new StreamWriter(_filePath, true, Encoding.Default);

            var html = new StringBuilder(Properties.Resources.ProtocolPrintPageTopTemplate)
                .Replace(_pageTitleTag, global::Calvanex.I18N.Calvanex.Archive.MassPrintPageTitle)
                .Replace(_printBtnTag, global::Calvanex.I18N.Calvanex.Archive.PrintBtn);

            sw.Write(html.ToString());
            return sw;
        }

        /// <summary>
        /// Builds the employee block for each attempt of one page. When splitting by pages, a page
        /// break goes after every block except the last one of the page. RenderToFile adds the
        /// breaks between pages.
        /// </summary>
        private string FillPrintEmployeeTemplate(IEnumerable<AttemptSchema> attempts, bool splitResultsByPages) {
            var html = new StringBuilder();
            // Kept so the loop can tell the final attempt by reference and leave out its trailing
            // break.
            var last = attempts.LastOrDefault();
            foreach (var attempt in attempts)
            {
                // HTML-encoded once and reused for the title, the field and the signature tags.
                var employeeFullName = WebUtility.HtmlEncode(attempt.Employee.ToString());
                var position = "&mdash;";

                // Position names and group chains are passed as two parallel arrays in the same
                // order. The markup returned by the tooltip service is inserted as is, without
                // encoding.
                var positions = attempt.EmployeeMapped.PositionsListMapped.Select(x => (CachedEmployeePosition)x).ToList();
                position = AppointmentsTooltipService.GenerateAppointmentsWithTooltips(positions.Select(e => e.Name).ToArray(), positions.Select(e => e.GroupChain).ToArray());

                // Responsible person, ticket number and pass result come only from
                // ExamAttemptSchema. Any other attempt keeps the underscore lines and is shown as
                // not passed.
                var examAttempt = attempt as ExamAttemptSchema;
                var responsibleFullName = _emptySignature;
                var ticketNumber = _emptySignature;
                var isPassed = false;
                if (examAttempt != null)
                {
                    var responsibleFullNameFromAttempt = examAttempt.ResponsiblePersoneMapped?.ToString();
                    if (!string.IsNullOrEmpty(responsibleFullNameFromAttempt))
                    {
                        responsibleFullName = WebUtility.HtmlEncode(responsibleFullNameFromAttempt);
                    }

                    // A ticket number of 0 is treated as no ticket, so the underscore line stays.
                    if (examAttempt.TicketMapped.Number != 0)
                    {
                        ticketNumber = examAttempt.TicketMapped.Number.ToString();
                    }

                    isPassed = examAttempt.IsPassed;
                }
                // The attempt is wrapped as a domain Attempt before its reason is read. MapAttempt
                // throws on an unknown type, which aborts the whole render.
                var knowledgeControlReason = GetKnowledgeControlReasonString(MapAttempt(attempt));
                // Employee, company, responsible and test names are HTML-encoded here. The times
                // use DateTime.ToString in the current culture, and a missing finish time prints
                // "-". The question rows are inserted as built by FillQuestionPrintTemplate.
                var htmlElem = new StringBuilder(Properties.Resources.ProtocolPrintEmployeeTemplate)
                    .Replace(_employeeFullNameTitleTag, employeeFullName)
                    .Replace(_companyLabelTag, global::Calvanex.I18N.Calvanex.Archive.Company)
                    .Replace(_companyTag, WebUtility.HtmlEncode(attempt.Employee.Company?.ToString() ?? string.Empty))
                    .Replace(_appointmentLabelTag, global::Calvanex.I18N.Calvanex.Archive.Appointment)
                    .Replace(_appointmentTag, position)
                    .Replace(_materialFullNameLabelTag, global::Calvanex.I18N.Calvanex.Archive.MaterialFullName)
                    .Replace(_materialFullNameTag, WebUtility.HtmlEncode(attempt.Test.ToString()))
                    .Replace(_knowledgeControlReasonLabelTag, global::Calvanex.I18N.Calvanex.Archive.KnowledgeControlReason)
                    .Replace(_knowledgeControlReasonTag, knowledgeControlReason)
                    .Replace(_startTimeLabelTag, global::Calvanex.I18N.Calvanex.Archive.TestStartTime)
                    .Replace(_startTimeTag, attempt.StartTime.ToString())
                    .Replace(_finishTimeLabelTag, global::Calvanex.I18N.Calvanex.Archive.TestFinishTime)
                    .Replace(_finishTimeTag, attempt.FinishTime?.ToString() ?? _emptyField)
                    .Replace(_ticketNumberLabelTag, global::Calvanex.I18N.Calvanex.Archive.TicketNumber)
                    .Replace(_ticketNumberTag, ticketNumber)
                    .Replace(_questionTableTitleTag, global::Calvanex.I18N.Domain.Attempt.Question)
                    .Replace(_answerTableTitleTag, global::Calvanex.I18N.Domain.Attempt.Answer)
                    .Replace(_answerStatusTableTitleTag, global::Calvanex.I18N.Domain.Attempt.AnswerCorrect)
                    .Replace(_protocolQuestionsTag, FillQuestionPrintTemplate(attempt))
                    .Replace(_testResultLabelTag, global::Calvanex.I18N.Calvanex.Archive.TestResult)
                    .Replace(_testResultTag, isPassed ? global::Calvanex.I18N.Calvanex.Archive.Passed : global::Calvanex.I18N.Calvanex.Archive.NotPassed)
                    .Replace(_withoutViolationsTag, global::Calvanex.I18N.Calvanex.Archive.WithoutViolations)
                    .Replace(_responsibleFullNameLabelTag, global::Calvanex.I18N.Calvanex.Archive.ResponsibleFullName)
                    .Replace(_responsibleFullNameTag, responsibleFullName)
                    .Replace(_employeeFullNameLabelTag, global::Calvanex.I18N.Calvanex.Archive.EmployeeFullName)
                    .Replace(_employeeFullNameTag, employeeFullName)
                    .Replace(_employeeFullNameSignatureTag, employeeFullName);

                // A null IsQuestionnaire counts as a normal test. For a questionnaire, the
                // error-count rows are blanked out.
                if (attempt.Test.IsQuestionnaire != null && attempt.Test.IsQuestionnaire.Value) {
                    // The label tags are removed together with the colon that follows them in the
                    // template, so no bare colon is left behind. This only works if the template
                    // puts the colon directly after the tag.
                    htmlElem = htmlElem
                        .Replace($"{_maxErrorsCountLabelTag}:", string.Empty)
                        .Replace(_maxErrorsCountTag, string.Empty)
                        .Replace($"{_errorsCountLabelTag}:", string.Empty)
                        .Replace(_errorsCountTag, string.Empty);
                } else {
                     htmlElem = htmlElem
                        .Replace(_maxErrorsCountLabelTag, global::Calvanex.I18N.Calvanex.Archive.MaxErrorsCount)
                        .Replace(_maxErrorsCountTag, attempt.Test.MaxErrors.ToString())
                        .Replace(_errorsCountLabelTag, global::Calvanex.I18N.Calvanex.Archive.ErrorsCount)
                        .Replace(_errorsCountTag, attempt.MistakesCount.ToString());
                }

                html.Append(htmlElem);
                if (splitResultsByPages && attempt != last)
                {
                    html.Append(_pageBreakTag);
                }
            }

            return html.ToString();
        }

        /// <summary>
        /// Builds the question rows for one attempt, ordered by each task's Order, which is also
        /// printed as the row number. A finished attempt lists every task; an unfinished one lists
        /// only the answered tasks.
        /// </summary>
        private string FillQuestionPrintTemplate(Attempt attempt)
        {
            var attemptQuestions = attempt.Tasks
                .Where(t => attempt.IsFinished || t.IsAnswered)
                .Select(t => new AttemptQuestionTaskProtocolWrapper(t, attempt.AttemptType))
                .OrderBy(e => e.Order);

            var html = new StringBuilder();
            foreach (var item in attemptQuestions)
            {
                // An answered task with at least one given answer number prints its answer text;
                // any other task prints TimeEndMessage. For example, an unanswered task in a
                // finished attempt shows TimeEndMessage with the status NotAnswered. Question text
                // and answer text go into the HTML without encoding.
                var htmlElem = new StringBuilder(Properties.Resources.ProtocolQuestionPrintTemplate)
                    .Replace(_numberTag, item.Order.ToString())
                    .Replace(_questionTag, item.Question.Text)
                    .Replace(_questionMainImgTag, ChangeWidth(item.Question.QuestionMainImg))
                    .Replace(_answerTag, item.IsAnswered && item.GivenAnswerNumbers.Any()
                        ? item.AnswerText
                        : global::Calvanex.I18N.Calvanex.Archive.TimeEndMessage)
                    .Replace(_answerStatusTag, GetAnswerStatus(item, attempt.Test.IsQuestionnaire));
                html.Append(htmlElem);
            }

            return html.ToString();
        }

        /// <summary>
        /// Swaps every "550px" in the image markup for "300px"; for example "width:550px" becomes
        /// "width:300px". Other widths are left unchanged, and null or empty input is returned as
        /// is.
        /// </summary>
        private string ChangeWidth(string img)
        {
            return !String.IsNullOrEmpty(img) ? img.Replace("550px", "300px") : img;
        }

        /// <summary>
        /// Uses the same answered test as the answer column, so the two columns agree.
        /// Questionnaires report ResultReceived instead of correct or incorrect, and a null flag
        /// counts as a normal test.
        /// </summary>
        private string GetAnswerStatus(AttemptQuestionTask task, bool? isQuestionnaire)
        {
            var answerStatus = global::Calvanex.I18N.Domain.Attempt.NotAnswered;
            if (task.IsAnswered && task.GivenAnswerNumbers.Any())
            {
                if (isQuestionnaire.HasValue && isQuestionnaire.Value)
                    answerStatus = global::Calvanex.I18N.Domain.Attempt.ResultReceived;
                else
                    answerStatus = task.IsCorrect
                        ? global::Calvanex.I18N.Domain.Attempt.CorrectAnswer
                        : global::Calvanex.I18N.Domain.Attempt.IncorrectAnswer;
            }

            return answerStatus;
        }

        /// <summary>
        /// Exam and PublicEducation attempts must both be ExamAttemptSchema instances, or the cast
        /// throws. The second argument of both wrappers is null.
        /// </summary>
        private Attempt MapAttempt(AttemptSchema attemptSchema)
        {
            switch (attemptSchema.AttemptType)
            {
                case AttemptType.Exam:
                case AttemptType.PublicEducation:
                    return new ExamAttemptWrapepr((ExamAttemptSchema)attemptSchema, null);
                case AttemptType.Profile:
                    return new ProfileAttemptSchemaWrapper((ProfileAttemptSchema)attemptSchema, null);
                default:
                    // Any other attempt type stops rendering with this exception.
                    throw new InvalidOperationException("Unknown attempt type value: " + attemptSchema.AttemptType);
            }
        }

        /// <summary>
        /// A profile attempt is checked first, then an exam attempt. Any other attempt yields an
        /// empty string.
        /// </summary>
        private string GetKnowledgeControlReasonString(Attempt attempt)
        {
            if (attempt is ProfileAttempt profileAttempt)
            {
                return ParseKnowledgeControlReason(profileAttempt.KnowledgeControlReason);
            }

            if (attempt is ExamAttempt examAttempt)
            {
                return ParseKnowledgeControlReason(examAttempt.KnowledgeControlReason);
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps each known reason to its localized name. A null reason prints as empty text.
        /// </summary>
        private string ParseKnowledgeControlReason(KnowledgeControlReason? reason)
        {
            switch (reason)
            {
                case KnowledgeControlReason.Primary: return global::Calvanex.I18N.Domain.KnowledgeControlReason.Primary;
                case KnowledgeControlReason.Scheduled: return global::Calvanex.I18N.Domain.KnowledgeControlReason.Scheduled;
                case KnowledgeControlReason.Unscheduled: return global::Calvanex.I18N.Domain.KnowledgeControlReason.Unscheduled;
                case KnowledgeControlReason.Periodical: return global::Calvanex.I18N.Domain.KnowledgeControlReason.Periodical;
                default: return string.Empty;
            }

        }
    }
}
