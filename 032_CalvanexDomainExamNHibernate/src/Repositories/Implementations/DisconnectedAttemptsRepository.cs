/*
 * Loads exam and preliminary attempts for a set of ids with one hand-written PostgreSQL query. The
 * query flattens each attempt, its employee, company, placement, positions, responsible person,
 * ticket, course, tasks, questions and topics into delimited text rows, and the code rebuilds an
 * object graph from those rows. GetAll splits each row into a string array, builds an attempt from
 * the first row carrying its id, and adds tasks and positions from every row while skipping
 * duplicates. Questions, topics, courses and attempt stubs are cached for the repository's
 * lifetime, while attempts and image ids are reset on each call. After all rows are read,
 * FillImages loads every referenced image in one query and swaps image paths in question and
 * answer text for inline base64 data; Insert writes attempts one parameterized INSERT at a time.
 */
using NHibernate;
using NHibernate.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Common.Questions;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Reads attempts through the native connection as flattened text rows and writes them with
    /// plain parameterized INSERTs; the table name "Attempts" passed to the base constructor is
    /// what the query refers to as its main table.
    /// </summary>
    public class DisconnectedAttemptsRepository : BaseDisconnectedEntityRepository<AttemptSchema>,
                                                  IReadOnlyDisconnectedEntityRepositoryWithParams<AttemptSchema, AttemptsRepositoryParams>,
                                                  IDisconnectedEntityRepositoryWithInsert<AttemptSchema>
    {
        /// <summary>
        /// Table names are spliced unquoted into the SQL text, so each must match a table the
        /// database resolves under that name.
        /// </summary>
        private const string _cachedEmployeesTable = "CachedEmployees";
        private const string _cachedCompaniesTable = "CachedCompanies";
        private const string _cachedCoursesTable = "CachedCourses";
        private const string _cachedPlacementsTable = "CachedPlacements";
        private const string _attemptQuestionTasksTable = "AttemptQuestionTasks";
        private const string _cachedQuestionsTable = "CachedQuestions";
        private const string _cachedTopicsTable = "CachedTopics";
        private const string _cachedEmployeePositionsTable = "CachedEmployeePositions";
        private const string _cachedEmployeeCachedEmployeePositionsTable = "CachedEmployeeCachedEmployeePositions";
        private const string _cachedExamResponsiblesTable = "CachedExamResponsibles";
        private const string _cachedTicketsTable = "CachedTickets";

        /// <summary>
        /// Attempts built in the current GetAll call, keyed by attempt id; recreated at the start
        /// of every call so one call's results never leak into the next.
        /// </summary>
        private Dictionary<Guid, AttemptSchema> _attemptsMappedById { get; set; }
        /// <summary>
        /// Stub attempts holding only an Id, which tasks point back to; created once in the
        /// constructor and kept for the repository's lifetime, so the same stub is shared by tasks
        /// across calls.
        /// </summary>
        private Dictionary<Guid, ExamAttemptSchema> _examAttemptsMappedById { get; set; }
        /// <summary>
        /// Like the stubs, these outlive a single GetAll call, so a question parsed once is reused
        /// later together with any image data already substituted into its text.
        /// </summary>
        private Dictionary<int, CachedQuestionSchema> _questionsMappedById { get; set; }
        private Dictionary<int, CachedTopicSchema> _topicsMappedById { get; set; }
        private Dictionary<int, CachedCourseSchema> _coursesMappedById { get; set; }
        /// <summary>
        /// Image ids found in text during one call, mapped to null until FillImages loads their
        /// rows; reset in each GetAll.
        /// </summary>
        private Dictionary<int, CachedImageSchema> _imagesMappedById { get; set; }

        /// <summary>
        /// Matches an image path such as /CachedImages/42; the digits after the last slash are the
        /// image id.
        /// </summary>
        private string _cachedImagesPattern = @"\/CachedImages\/[0-9]+";
        /// <summary>
        /// Prefix written before the base64 bytes, so a replaced path becomes a data URI usable
        /// directly as an image source.
        /// </summary>
        private string _startSrcBase64 = $"data:image/png;base64,";

        #region const
        /// <summary>
        /// Positions of each field in a split result row, in the order the query concatenates them:
        /// 0 to 23 are attempt, company and placement fields, 24 to 57 are employee, position,
        /// responsible, ticket and course fields from the inner packed value, and 58 to 75 are
        /// task, question and topic fields added by the outer query. Adding or moving a column in
        /// the SQL shifts every constant after it.
        /// </summary>
        private const int _atId = 0;
        private const int _atAttemptType = 1;
        private const int _atIsDeleted = 2;
        private const int _atIsFinished = 3;
        private const int _atStartTime = 4;
        private const int _atFinishTime = 5;
        private const int _atMistakesCount = 6;
        private const int _atLastProtocolNumber = 7;
        private const int _atRegistryNumber = 8;
        private const int _atTasksCount = 9;
        private const int _atRegistrationType = 10;
        private const int _atLoginType = 11;
        private const int _atAllowNavigateQuestions = 12;
        private const int _atShuffleAnswers = 13;
        private const int _atTimeMode = 14;
        private const int _atTimeLimit = 15;
        private const int _atIsPassed = 16;
        private const int _atExamAreas = 17;
        private const int _atKnowledgeControlReason = 18;
        private const int _atQuestionsFromTopicPercent = 19;
        private const int _atAllowedMistakesPercent = 20;

        private const int _ccompanyName = 21;
        private const int _ccompanyInn = 22;

        private const int _cplacementName = 23;

        private const int _emId = 24;
        private const int _emName = 25;
        private const int _emSurname = 26;
        private const int _emThirdName = 27;
        private const int _emNumber = 28;
        private const int _emPositions = 29;
        private const int _emSnils = 30;
        private const int _emBirthday = 31;
        private const int _emCitizenship = 32;
        private const int _emIdentificationNumber = 33;
        private const int _emAdditionalProperty_0 = 34;
        private const int _emAdditionalProperty_1 = 35;
        private const int _emAdditionalProperty_2 = 36;
        private const int _emAdditionalProperty_3 = 37;
        private const int _emAdditionalProperty_4 = 38;

        private const int _cepId = 39;
        private const int _cepName = 40;
        private const int _cepGroupChain = 41;

        private const int _cerId = 42;
        private const int _cerFullName = 43;

        private const int _cticId = 44;
        private const int _cticNumber = 45;
        private const int _cticQuestionsCount = 46;
        private const int _cticUniqueId = 47;

        private const int _ccId = 48;
        private const int _ccCode = 49;
        private const int _ccFileName = 50;
        private const int _ccName = 51;
        private const int _ccUniqueId = 52;
        private const int _ccVersion = 53;
        private const int _ccChecksum = 54;
        private const int _ccIsCommercial = 55;
        private const int _ccMaxErrors = 56;
        private const int _ccIsQuestionnaire = 57;

        private const int _aqtId = 58;
        private const int _aqtIsCorrect = 59;
        private const int _aqtIsAnswered = 60;
        private const int _aqtOrder = 61;
        private const int _aqtAnswerTimestamp = 62;
        private const int _aqtAnswerText = 63;
        private const int _aqtGivenAnswerNumbersMapped = 64;
        private const int _aqtAttemptId = 65;

        private const int _cqId = 66;
        private const int _cqUniqueId = 67;
        private const int _cqAnswerType = 68;
        private const int _cqText = 69;
        private const int _cqQuestionMainImg = 70;

        private const int _ctId = 71;
        private const int _ctUniqueId = 72;
        private const int _ctName = 73;
        private const int _ctScormsCount = 74;
        private const int _ctDocumentsCount = 75;
        
        #endregion

        /// <summary>
        /// Builds only the long-lived caches; the attempt and image dictionaries are created at the
        /// start of GetAll, so the Fill methods and FillImages work only inside a GetAll call.
        /// </summary>
        public DisconnectedAttemptsRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Attempts")
        {
            _examAttemptsMappedById = new Dictionary<Guid, ExamAttemptSchema>();
            _questionsMappedById = new Dictionary<int, CachedQuestionSchema>();
            _topicsMappedById = new Dictionary<int, CachedTopicSchema>();
            _coursesMappedById = new Dictionary<int, CachedCourseSchema>();
        }

        /// <summary>
        /// Returns the page of attempts chosen by the filter's ids, sort and Skip/Take. Each
        /// attempt comes with its tasks, its employee and positions, and for exam types the
        /// responsible person and ticket; image paths in text are replaced by base64 data where the
        /// image row exists.
        /// </summary>
        public ICollection<AttemptSchema> GetAll(AttemptsRepositoryParams @params)
        {
            _attemptsMappedById = new Dictionary<Guid, AttemptSchema>();
            _imagesMappedById = new Dictionary<int, CachedImageSchema>();
            // Employee full name is always the first sort key. A requested column is appended
            // after it as a second key, except Employee, which only flips the direction of the
            // name. Example: SortByColumn "StartTime" with SortAsc false gives "fullname asc,
            // StartTime desc"; Employee with SortAsc false gives "fullname desc".
            var sortClause = "fullname asc";
            if (!string.IsNullOrEmpty(@params.Filter.SortByColumn))
            {
                if (@params.Filter.SortByColumn == "Employee")
                {
                    sortClause = @params.Filter.SortAsc ? sortClause : sortClause.Replace("asc", "desc");
                }
                else if (@params.Filter.SortByColumn == "PreliminaryExamStatus")
                {
                    // Adds the attempt type as second key, which separates exam from preliminary
                    // attempts within each name.
                    sortClause += $", AttemptType {(@params.Filter.SortAsc ? "asc" : "desc")}";
                }
                else if (Regex.IsMatch(@params.Filter.SortByColumn, "^[A-Za-z_][A-Za-z0-9_]*$"))
                {
                    // Only names shaped like an SQL identifier are spliced in; any other name is
                    // ignored and the default sort stays. The name must be a column visible in the
                    // derived tables, such as StartTime, ticketnumber or status, because both the
                    // dense_rank window and the outer ORDER BY read it there.
                    sortClause += $", {@params.Filter.SortByColumn} {(@params.Filter.SortAsc ? "asc" : "desc")}";
                }
            }
            #region q
            // The inner query pages attempts and packs every attempt-level field into one text
            // value. The outer query joins each attempt to its tasks, questions and topics and
            // appends their fields. Nullable columns are wrapped in COALESCE with 'empty' because
            // in PostgreSQL concatenating a NULL makes the whole row NULL; columns left bare are
            // assumed never to be NULL. The inner query also joins employee positions, so an
            // attempt yields one row for each position and task pair, and paging ranks distinct
            // attempts, not those inner rows. Only Exam and Preliminary attempts among
            // the given ids are selected.
            var q = $@"
SELECT 
a.val || '{_delimeter}' || 

COALESCE({_attemptQuestionTasksTable}.Id::text, 'empty') || '{_delimeter}' || 
COALESCE({_attemptQuestionTasksTable}.IsCorrect::text, 'empty') || '{_delimeter}' || 
COALESCE({_attemptQuestionTasksTable}.IsAnswered::text, 'empty') || '{_delimeter}' || 
COALESCE({_attemptQuestionTasksTable}.""order""::text, 'empty') || '{_delimeter}' || 
COALESCE({_attemptQuestionTasksTable}.AnswerTimestamp::text, 'empty') || '{_delimeter}' || 
COALESCE({_attemptQuestionTasksTable}.AnswerText::text, 'empty') || '{_delimeter}' || 
COALESCE({_attemptQuestionTasksTable}.GivenAnswerNumbersMapped::text, 'empty') || '{_delimeter}' || 
COALESCE({_attemptQuestionTasksTable}.AttemptId::text, 'empty') || '{_delimeter}' || 

COALESCE({_cachedQuestionsTable}.Id::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedQuestionsTable}.UniqueId::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedQuestionsTable}.AnswerType::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedQuestionsTable}.Text::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedQuestionsTable}.QuestionMainImg::text, 'empty') || '{_delimeter}' || 

COALESCE({_cachedTopicsTable}.Id::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedTopicsTable}.UniqueId::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedTopicsTable}.Name::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedTopicsTable}.ScormsCount::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedTopicsTable}.DocumentsCount::text, 'empty')

FROM 
 ( select 
 * from ( select d.*, dense_rank() over (order by {sortClause}, d.aid) as attemptrank from ( select
 {_table}.Id AS aid,
 ({_cachedEmployeesTable}.surname || ' ' || {_cachedEmployeesTable}.""name"" || COALESCE(' ' || {_cachedEmployeesTable}.thirdname, '')) AS fullName,
 ({_cachedCoursesTable}.Code || ' ' || {_cachedCoursesTable}.Name) AS MaterialFullName,
 {_table}.StartTime,
 {_table}.FinishTime,
 {_cachedTicketsTable}.Number as ticketnumber,
 {_table}.ExamAreas,
 {_table}.IsPassed AS status,
 {_table}.LastProtocolNumber,
 {_table}.AttemptType,
 (
 {_table}.Id || '{_delimeter}' ||
{_table}.AttemptType || '{_delimeter}' ||
{_table}.IsDeleted || '{_delimeter}' ||
{_table}.IsFinished || '{_delimeter}' ||
{_table}.StartTime || '{_delimeter}' ||
COALESCE({_table}.FinishTime::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.MistakesCount::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.LastProtocolNumber::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.RegistryNumber::text, 'empty') || '{_delimeter}' ||
{_table}.TasksCount || '{_delimeter}' ||
{_table}.RegistrationType || '{_delimeter}' ||
{_table}.LoginType || '{_delimeter}' ||
{_table}.AllowNavigateQuestions || '{_delimeter}' ||
{_table}.ShuffleAnswers || '{_delimeter}' ||
COALESCE({_table}.TimeMode::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.TimeLimit::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.IsPassed::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.ExamAreas::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.KnowledgeControlReason::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.QuestionsFromTopicPercent::text, 'empty') || '{_delimeter}' ||
COALESCE({_table}.AllowedMistakesPercent::text, 'empty') || '{_delimeter}' ||

COALESCE({_cachedCompaniesTable}.Name::text, 'empty')  || '{_delimeter}' ||
COALESCE({_cachedCompaniesTable}.Inn::text, 'empty')  || '{_delimeter}' ||

COALESCE({_cachedPlacementsTable}.Name::text, 'empty') || '{_delimeter}' ||

{_cachedEmployeesTable}.Id || '{_delimeter}' || 
COALESCE({_cachedEmployeesTable}.Name::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.Surname::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.ThirdName::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.Number::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.Positions::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.Snils::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.Birthday::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.Citizenship::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.IdentificationNumber::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.AdditionalProperty_0::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.AdditionalProperty_1::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.AdditionalProperty_2::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.AdditionalProperty_3::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeesTable}.AdditionalProperty_4::text, 'empty') || '{_delimeter}' ||

COALESCE({_cachedEmployeePositionsTable}.Id::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeePositionsTable}.Name::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedEmployeePositionsTable}.GroupChain::text, 'empty') || '{_delimeter}' ||

COALESCE({_cachedExamResponsiblesTable}.Id::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedExamResponsiblesTable}.FullName::text, 'empty') || '{_delimeter}' ||

COALESCE({_cachedTicketsTable}.Id::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedTicketsTable}.Number::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedTicketsTable}.QuestionsCount::text, 'empty') || '{_delimeter}' ||
COALESCE({_cachedTicketsTable}.UniqueId::text, 'empty') || '{_delimeter}' ||

COALESCE({_cachedCoursesTable}.Id::text, 'empty') || '{_delimeter}' || 
COALESCE({_cachedCoursesTable}.Code::text, 'empty') || '{_delimeter}' || 
{_cachedCoursesTable}.FileName || '{_delimeter}' || 
{_cachedCoursesTable}.Name || '{_delimeter}' || 
{_cachedCoursesTable}.UniqueId || '{_delimeter}' || 
{_cachedCoursesTable}.Version || '{_delimeter}' || 
{_cachedCoursesTable}.Checksum || '{_delimeter}' || 
{_cachedCoursesTable}.IsCommercial || '{_delimeter}' || 
{_cachedCoursesTable}.MaxErrors || '{_delimeter}' ||
COALESCE({_cachedCoursesTable}.IsQuestionnaire::text, 'empty')
) AS val

 from {_table} 

JOIN {_cachedEmployeesTable} ON {_table}.EmployeeId = {_cachedEmployeesTable}.Id
LEFT JOIN {_cachedCompaniesTable} ON {_cachedEmployeesTable}.CompanyId = {_cachedCompaniesTable}.Id
LEFT JOIN {_cachedPlacementsTable} ON {_cachedEmployeesTable}.PlacementId = {_cachedPlacementsTable}.Id
LEFT JOIN {_cachedEmployeeCachedEmployeePositionsTable} ON {_cachedEmployeesTable}.Id = {_cachedEmployeeCachedEmployeePositionsTable}.EmployeeId
LEFT JOIN {_cachedEmployeePositionsTable} ON {_cachedEmployeeCachedEmployeePositionsTable}.PositionsId = {_cachedEmployeePositionsTable}.Id
LEFT JOIN {_cachedExamResponsiblesTable} ON {_table}.ResponsiblePersonId = {_cachedExamResponsiblesTable}.Id
LEFT JOIN {_cachedTicketsTable} ON {_table}.TicketId = {_cachedTicketsTable}.Id
LEFT JOIN {_cachedCoursesTable} ON {_table}.CourseId = {_cachedCoursesTable}.Id

WHERE {_table}.Id IN ('{string.Join("', '", @params.Filter.AttemptIds)}') AND (AttemptType = {(int)AttemptType.Exam} OR AttemptType = {(int)AttemptType.Preliminary}) 
) as d ) as r
WHERE attemptrank > {@params.Skip} AND attemptrank - {@params.Skip} <= {@params.Take}
) as a

LEFT JOIN {_attemptQuestionTasksTable} ON {_attemptQuestionTasksTable}.AttemptId = a.aId
LEFT JOIN {_cachedQuestionsTable} ON {_attemptQuestionTasksTable}.QuestionId = {_cachedQuestionsTable}.Id
LEFT JOIN {_cachedTopicsTable} ON {_cachedQuestionsTable}.TopicId = {_cachedTopicsTable}.Id
ORDER BY {sortClause}
";
            #endregion
            // Paging works on the dense rank of attempts: with Skip 20 and Take 10, ranks 21 to 30
            // pass, so ten attempts come back with all their rows. Rows are ordered only by the
            // sort clause, so rows of one attempt need not be adjacent; the lookup by id below
            // gathers them either way.
            foreach (var entityString in _nativeDbConnection.GetList(q))
            {
                // Index 0 is the attempt id, the first field of the inner packed value.
                var properties = SplitEntityOnProperties(entityString);
                var id = Guid.Parse(properties[0]);
                // A known id means one more row for the same attempt, differing in task or
                // position, so only those parts are added and both methods skip duplicates.
                // Example: an employee with two positions and an attempt with three tasks give six
                // rows, which yield three tasks and two positions.
                if (_attemptsMappedById.TryGetValue(id, out var attempt))
                {
                    FillAttemptQuestionTasks(properties, attempt);
                    FillEmployeePositions(properties, attempt);
                }
                else
                {
                    // The attempt and its employee must exist before the task and position fills,
                    // because FillEmployeePositions writes into attempt.EmployeeMapped.
                    attempt = FillAttempt(properties);
                    _attemptsMappedById.Add(id, attempt);
                    FillAttemptQuestionTasks(properties, attempt);
                    FillEmployeePositions(properties, attempt);
                }
            }

            // Runs once after all rows, so image ids gathered from every question and answer are
            // loaded in a single query.
            FillImages();
            return _attemptsMappedById.Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Creates the subtype that matches the attempt type, fills type-specific fields, then the
        /// common fields and the employee. Enum.Parse accepts the integer text the query writes,
        /// such as "1"; "empty" maps to enum value 0, and a type not listed in the switch throws
        /// NotImplementedException.
        /// </summary>
        private AttemptSchema FillAttempt(string[] properties)
        {
            AttemptSchema attempt = null;
            switch ((AttemptType)(properties[_atAttemptType] != "empty" ? Enum.Parse(typeof(AttemptType), properties[_atAttemptType]) : 0))
            {
                case AttemptType.Exam:
                    attempt = new ExamAttemptSchema();
                    FillExamAttemptFields(properties, attempt);
                    break;
                case AttemptType.Test:
                    // "true" is the only text that yields true, so both "false" and "empty" give
                    // false.
                    attempt = new PrepareExamAttemptSchema();
                    ((PrepareExamAttemptSchema)attempt).IsPassed = properties[_atIsPassed] == "true";
                    break;
                case AttemptType.Topic:
                    attempt = new PrepareOnTopicAttemptSchema();
                    break;
                // The percents are parsed with the invariant culture, so "12.5" reads as 12.5
                // whatever the thread culture; "empty" gives 0.
                case AttemptType.Course:
                    attempt = new PrepareOnCourseAttemptSchema();
                    var preparetOnCourseAttempt = ((PrepareOnCourseAttemptSchema)attempt);
                    preparetOnCourseAttempt.QuestionsFromTopicPercent = properties[_atQuestionsFromTopicPercent] != "empty" ? double.Parse(properties[_atQuestionsFromTopicPercent], CultureInfo.InvariantCulture) : 0;
                    preparetOnCourseAttempt.AllowedMistakesPercent = properties[_atAllowedMistakesPercent] != "empty" ? double.Parse(properties[_atAllowedMistakesPercent], CultureInfo.InvariantCulture) : 0;
                    break;
                // Preliminary attempts reuse the exam field filling, so the cast in
                // FillExamAttemptFields requires them to be ExamAttemptSchema objects.
                case AttemptType.Preliminary:
                    attempt = new PreliminaryExamAttemptSchema();
                    FillExamAttemptFields(properties, attempt);
                    break;
                default:
                    throw new NotImplementedException();
            }
            FillAttemptCommonFields(properties, attempt);
            FillEmployee(properties, attempt);
            return attempt;
        }

        /// <summary>
        /// Responsible person and ticket objects are always created, even when the LEFT JOIN found
        /// no row; absence then shows as Id 0 and a ticket UniqueId of Guid.Empty, not as null.
        /// </summary>
        private void FillExamAttemptFields(string[] properties, AttemptSchema attempt)
        {
            // The cast throws InvalidCastException for any other attempt type; FillAttempt calls
            // this only for Exam and Preliminary.
            var examAttempt = (ExamAttemptSchema)attempt;
            examAttempt.ExamAreas = properties[_atExamAreas] != "empty" ? properties[_atExamAreas] : null;
            // "empty" gives enum value 0.
            examAttempt.KnowledgeControlReason = properties[_atKnowledgeControlReason] != "empty" ? (KnowledgeControlReason)Enum.Parse(typeof(KnowledgeControlReason), properties[_atKnowledgeControlReason]) : 0;
            examAttempt.ResponsiblePersoneMapped = new CachedExamResponsibleSchema()
            {
                Id = properties[_cerId] != "empty" ? int.Parse(properties[_cerId]) : 0,
                FullName = properties[_cerFullName] != "empty" ? properties[_cerFullName] : string.Empty
            };
            examAttempt.TicketMapped = new CachedTicketSchema()
            {
                Id = properties[_cticId] != "empty" ? int.Parse(properties[_cticId]) : 0,
                Number = properties[_cticNumber] != "empty" ? int.Parse(properties[_cticNumber]) : 0,
                QuestionsCount = properties[_cticQuestionsCount] != "empty" ? int.Parse(properties[_cticQuestionsCount]) : 0,
                UniqueId = properties[_cticUniqueId] != "empty" ? Guid.Parse(properties[_cticUniqueId]) : default
            };
            examAttempt.IsPassed = properties[_atIsPassed] == "true";
        }

        /// <summary>
        /// Sets the fields every attempt type has. StartTime and TasksCount are not wrapped in
        /// COALESCE in the query and are parsed without an "empty" check, so they are expected to
        /// be present; FinishTime, MistakesCount and TimeLimit become null when "empty".
        /// </summary>
        private void FillAttemptCommonFields(string[] properties, AttemptSchema attempt)
        {
            attempt.Id = Guid.Parse(properties[_atId]);
            attempt.IsDeleted = properties[_atIsDeleted] == "true";
            attempt.IsFinished = properties[_atIsFinished] == "true";
            attempt.StartTime = DateTime.Parse(properties[_atStartTime]);
            attempt.FinishTime = properties[_atFinishTime] != "empty" ? DateTime.Parse(properties[_atFinishTime]) : default(DateTime?);
            attempt.MistakesCount = properties[_atMistakesCount] != "empty" ? int.Parse(properties[_atMistakesCount]) : default(int?);
            attempt.LastProtocolNumber = properties[_atLastProtocolNumber] != "empty" ? properties[_atLastProtocolNumber] : null;
            attempt.RegistryNumber = properties[_atRegistryNumber] != "empty" ? properties[_atRegistryNumber] : null;
            attempt.TasksCount = int.Parse(properties[_atTasksCount]);
            attempt.Settings.RegistrationType = properties[_atRegistrationType] != "empty" ? (RegistrationType)Enum.Parse(typeof(RegistrationType), properties[_atRegistrationType]) : 0;
            attempt.Settings.LoginType = properties[_atLoginType] != "empty" ? (LoginType)Enum.Parse(typeof(LoginType), properties[_atLoginType]) : 0;
            attempt.Settings.AllowNavigateQuestions = properties[_atAllowNavigateQuestions] == "true";
            attempt.Settings.ShuffleAnswers = properties[_atShuffleAnswers] == "true";
            attempt.Settings.TimeMode = properties[_atTimeMode] != "empty" ? (ExamTimeLimit)Enum.Parse(typeof(ExamTimeLimit), properties[_atTimeMode]) : 0;
            attempt.Settings.TimeLimit = properties[_atTimeLimit] != "empty" ? int.Parse(properties[_atTimeLimit]) : default(int?);
        }

        /// <summary>
        /// Builds the employee with company and placement objects that always exist, holding null
        /// names when their joins found nothing. Name and Surname are taken as they are, while the
        /// other optional strings map "empty" to null or go through GetStringOrEmpty.
        /// </summary>
        private void FillEmployee(string[] properties, AttemptSchema attempt)
        {
            attempt.EmployeeMapped = new CachedEmployeeSchema()
            {
                Id = int.Parse(properties[_emId]),
                Name = properties[_emName],
                Surname = properties[_emSurname],
                ThirdName = properties[_emThirdName] != "empty" ? properties[_emThirdName] : null,
                Number = properties[_emNumber] != "empty" ? properties[_emNumber] : null,
                Positions = properties[_emPositions] != "empty" ? properties[_emPositions] : null,
                CompanyMapped = new CachedCompanySchema()
                {
                    Name = properties[_ccompanyName] != "empty" ? properties[_ccompanyName] : null,
                    INN = properties[_ccompanyInn] != "empty" ? properties[_ccompanyInn] : null,
                },
                PlacementMapped = new CachedPlacementSchema()
                {
                    Name = properties[_cplacementName] != "empty" ? properties[_cplacementName] : null
                },
                Snils = GetStringOrEmpty(properties, _emSnils),
                Birthday = properties[_emBirthday] != "empty" ? DateTime.Parse(properties[_emBirthday]) : default(DateTime?),
                Citizenship = GetStringOrEmpty(properties, _emCitizenship),
                IdentificationNumber = GetStringOrEmpty(properties, _emIdentificationNumber),
                AdditionalProperty_0 = GetStringOrEmpty(properties, _emAdditionalProperty_0),
                AdditionalProperty_1 = GetStringOrEmpty(properties, _emAdditionalProperty_1),
                AdditionalProperty_2 = GetStringOrEmpty(properties, _emAdditionalProperty_2),
                AdditionalProperty_3 = GetStringOrEmpty(properties, _emAdditionalProperty_3),
                AdditionalProperty_4 = GetStringOrEmpty(properties, _emAdditionalProperty_4),
            };
        }

        /// <summary>
        /// Adds one task from the row's task, question, topic and course fields, sharing question,
        /// topic and course objects through the long-lived caches. A row without a task has "empty"
        /// for the task id from the LEFT JOIN and adds nothing, so an attempt without tasks keeps
        /// an empty task list.
        /// </summary>
        private void FillAttemptQuestionTasks(string[] properties, AttemptSchema attempt)
        {
            if (properties[_aqtId] == "empty")
            {
                return;
            }
            var attemptQuestionTaskId = int.Parse(properties[_aqtId]);
            // The same task repeats on every row of its attempt, once per employee position; this
            // lookup scans the task list on each row.
            if (attempt.TasksMapped.FirstOrDefault(t => t.Id == attemptQuestionTaskId) != null)
            {
                // Пропускаем если уже добавлен
                return;
            }

            // Missing ids become 0, which the lookups below treat as absent.
            var cachedCourseId = properties[_ccId] != "empty" ? int.Parse(properties[_ccId]) : 0;
            var cachedTopicId = properties[_ctId] != "empty" ? int.Parse(properties[_ctId]) : 0;
            var cachedQuestionId = properties[_cqId] != "empty" ? int.Parse(properties[_cqId]) : 0;

            var attemptId = properties[_aqtAttemptId] != "empty" ? Guid.Parse(properties[_aqtAttemptId]) : default;
            CachedCourseSchema cachedCourse = null;
            CachedTopicSchema cachedTopic = null;
            CachedQuestionSchema cachedQuestion = null;

            // Tasks link back to a shared stub holding only the attempt id, not to the attempt
            // being filled. The stub is created the first time the id is seen and reused
            // afterwards, across calls too; with no attempt id, AttemptMapped is null.
            ExamAttemptSchema examAttempt = attemptId != default ?
                                            !_examAttemptsMappedById.ContainsKey(attemptId) ?
                                            _examAttemptsMappedById[attemptId] = new ExamAttemptSchema()
                                            {
                                                Id = Guid.Parse(properties[_aqtAttemptId])
                                            } :
                                            _examAttemptsMappedById[attemptId] :
                                            null;

            // The lookup cascades: a cached question brings its topic and course with it;
            // otherwise a cached topic is reused, or a new topic is built with a cached or new
            // course. The course fields come from the attempt's own course columns, so a new topic
            // is linked to the course of the attempt that first referenced it.
            if (cachedQuestionId != 0)
            {
                if (_questionsMappedById.ContainsKey(cachedQuestionId))
                {
                    cachedQuestion = _questionsMappedById[cachedQuestionId]; 
                }
                else
                {
                    if (cachedTopicId != 0)
                    {
                        if (_topicsMappedById.ContainsKey(cachedTopicId))
                        {
                            cachedTopic = _topicsMappedById[cachedTopicId]; 
                        }
                        else
                        {
                            if (cachedCourseId != 0)
                            {
                                if (_coursesMappedById.ContainsKey(cachedCourseId))
                                {
                                    cachedCourse = _coursesMappedById[cachedCourseId];
                                }
                                else
                                {
                                    // Course fields other than Id and Code are not wrapped in
                                    // COALESCE in the query and are parsed directly, so a row
                                    // carrying a course id is expected to carry them all.
                                    cachedCourse = _coursesMappedById[cachedCourseId] = new CachedCourseSchema()
                                    {
                                        Id = cachedCourseId,
                                        Code = properties[_ccCode],
                                        FileName = properties[_ccFileName],
                                        Name = properties[_ccName],
                                        UniqueId = Guid.Parse(properties[_ccUniqueId]),
                                        Version = int.Parse(properties[_ccVersion]),
                                        Checksum = properties[_ccChecksum],
                                        IsCommercial = properties[_ccIsCommercial] == "true",
                                        MaxErrors = int.Parse(properties[_ccMaxErrors]),
                                        IsQuestionnaire = properties[_ccIsQuestionnaire] == "true",
        };
                                }
                            }

                            // When the course id is 0, cachedCourse stays null and so does the
                            // topic's CourseMapped.
                            cachedTopic = _topicsMappedById[cachedTopicId] = new CachedTopicSchema
                            {
                                Id = int.Parse(properties[_ctId]),
                                UniqueId = properties[_ctUniqueId] != "empty" ? Guid.Parse(properties[_ctUniqueId]) : default,
                                Name = properties[_ctName] != "empty" ? properties[_ctName] : null,
                                ScormsCount = properties[_ctScormsCount] != "empty" ? int.Parse(properties[_ctScormsCount]) : 0,
                                DocumentsCount = properties[_ctDocumentsCount] != "empty" ? int.Parse(properties[_ctDocumentsCount]) : 0,
                                CourseMapped = cachedCourse
                            };
                        }
                    }

                    // The question is built even when the topic id is 0, leaving TopicMapped null.
                    cachedQuestion = _questionsMappedById[cachedQuestionId] = new CachedQuestionSchema
                    {
                        Id = int.Parse(properties[_cqId]),
                        UniqueId = properties[_cqUniqueId] != "empty" ? Guid.Parse(properties[_cqUniqueId]) : default,
                        AnswerType = properties[_cqAnswerType] != "empty" ? (CourseAnswerType)Enum.Parse(typeof(CourseAnswerType), properties[_cqAnswerType]) : 0,
                        Text = properties[_cqText],
                        QuestionMainImg = properties[_cqQuestionMainImg] != "empty" ? properties[_cqQuestionMainImg] : string.Empty,
                        TopicMapped = cachedTopic
                    };

                    // Image ids are collected only for newly built questions; a question taken
                    // from the cache had its found images substituted in an earlier call.
                    MappingImagesIdFromText(cachedQuestion.Text);
                    MappingImagesIdFromText(cachedQuestion.QuestionMainImg);
                }
            }

            // The attempt's TestMapped comes from the first task's question, through its topic, to
            // its course. This needs both the question and its topic to be present, otherwise the
            // dereference throws NullReferenceException.
            if (attempt.TestMapped == null)
            {
                attempt.TestMapped = cachedQuestion.TopicMapped.CourseMapped;
            }

            // An "empty" answer timestamp gives DateTime.MinValue rather than null; Order is
            // parsed directly, since the no-task case returned earlier.
            var attemptQuestionTask = new AttemptQuestionTaskSchema()
            {
                Id = attemptQuestionTaskId,
                IsCorrect = properties[_aqtIsCorrect] == "true",
                IsAnswered = properties[_aqtIsAnswered] == "true",
                Order = int.Parse(properties[_aqtOrder]),
                AnswerTimestamp = properties[_aqtAnswerTimestamp] != "empty" ? DateTime.Parse(properties[_aqtAnswerTimestamp]) : default(DateTime),
                AnswerText = properties[_aqtAnswerText] != "empty" ? properties[_aqtAnswerText] : null,
                GivenAnswerNumbersMapped = properties[_aqtGivenAnswerNumbersMapped] != "empty" ? properties[_aqtGivenAnswerNumbersMapped] : null,
                AttemptMapped = examAttempt,
                QuestionMapped = cachedQuestion
            };
            // Answer text can hold image paths too, so they are registered for FillImages.
            MappingImagesIdFromText(attemptQuestionTask.AnswerText);

            attempt.TasksMapped.Add(attemptQuestionTask);
        }

        /// <summary>
        /// Adds the row's position unless one with the same Id is already on the employee. An
        /// employee without positions gets a single position with Id 0 and empty name and group
        /// chain, because the LEFT JOIN gives "empty", which maps to 0 and string.Empty.
        /// </summary>
        private void FillEmployeePositions(string[] properties, AttemptSchema attempt)
        {
            var positionId = properties[_cepId] != "empty" ? int.Parse(properties[_cepId]) : 0;
            var positionExists = attempt.EmployeeMapped.PositionsListMapped.FirstOrDefault(p => p.Id == positionId) != null;
            if (positionExists == false)
            {
                attempt.EmployeeMapped.PositionsListMapped.Add(new CachedEmployeePositionSchema
                {
                    Id = positionId,
                    Name = properties[_cepName] != "empty" ? properties[_cepName] : string.Empty,
                    GroupChain = properties[_cepGroupChain] != "empty" ? properties[_cepGroupChain] : string.Empty,
                });
            }
        }
        
        /// <summary>
        /// Loads every image id registered during this call with one NHibernate query, then
        /// rewrites the answer text, main image and question text of every task. Ids with no
        /// matching row keep null and their paths stay unchanged. A question shared by several
        /// tasks is visited more than once; after the first pass no matching path with a loaded
        /// image remains, so later passes change nothing.
        /// </summary>
        private void FillImages()
        {
            var ids = _imagesMappedById.Select(i => i.Key).ToList();
            var images = Repository.Of<CachedImageSchema, int>().Where(i => ids.Contains(i.Id)).ToList();
            foreach (var image in images)
            {
                // Overwrites the null placeholder with the loaded row, which ReplaceImagesToBase64
                // then finds by id.
                _imagesMappedById[image.Id] = image;
            }
            foreach (var attempt in _attemptsMappedById)
            {
                foreach (var question in attempt.Value.TasksMapped)
                {
                    if (!string.IsNullOrWhiteSpace(question.AnswerText))
                    {
                        question.AnswerText = ReplaceImagesToBase64(question.AnswerText);
                    }

                    if (!string.IsNullOrWhiteSpace(question.QuestionMapped.QuestionMainImg))
                    {
                        question.QuestionMapped.QuestionMainImg = ReplaceImagesToBase64(question.QuestionMapped.QuestionMainImg);
                    }

                    if (!string.IsNullOrWhiteSpace(question.QuestionMapped.Text))
                    {
                        question.QuestionMapped.Text = ReplaceImagesToBase64(question.QuestionMapped.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Registers each image id found in the text with a null value; TryAdd leaves ids already
        /// present untouched. Example: a src of /CachedImages/7 registers 7. A digit run too long
        /// for an int makes int.Parse throw OverflowException.
        /// </summary>
        private void MappingImagesIdFromText(string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                var matchesQuality = new Regex(_cachedImagesPattern);
                var matchesCols = matchesQuality.Matches(content);
                foreach (Match match in matchesCols)
                {
                    _imagesMappedById.TryAdd(int.Parse(match.Value.Substring(match.Value.LastIndexOf('/') + 1)), null);
                }
            }
        }

        /// <summary>
        /// Replaces each path whose image was loaded with the data URI of its bytes. The lookahead
        /// keeps a shorter id from matching inside a longer one, so replacing /CachedImages/4
        /// leaves /CachedImages/42 intact. Matches come from the original text, so a repeated path
        /// is replaced everywhere on its first match and later matches find nothing to change.
        /// </summary>
        private string ReplaceImagesToBase64(string content)
        {
            var matchesQuality = new Regex(_cachedImagesPattern);
            var matchesCols = matchesQuality.Matches(content);
            foreach (Match match in matchesCols)
            {
                var value = int.Parse(match.Value.Substring(match.Value.LastIndexOf('/') + 1));
                if (_imagesMappedById.TryGetValue(value, out var cachedImage) && cachedImage != null)
                {
                    content = Regex.Replace(content, Regex.Escape(match.Value) + "(?![0-9])", $"{_startSrcBase64}{Convert.ToBase64String(cachedImage.Data)}");
                }
            }
            return content;
        }

        /// <summary>
        /// Inserts each attempt with its own INSERT and parameter set. Tasks count, registration
        /// type and login type are written as 0, and the navigation, shuffle and deleted flags as
        /// false, whatever the entity holds. Each entity must be a ProfileAttemptSchema with
        /// KnowledgeControlReason set, since the as-casts give null for other types and .Value
        /// throws on a null reason; EmployeeMapped and GroupMapped must also be set.
        /// </summary>
        public void Insert(params AttemptSchema[] entities)
        {
            var q = $@"
INSERT INTO {_table} 
(id, employeeid, groupid, starttime, finishtime, concreteemployeeid, examareas, mistakescount, isfinished, ispassed, attempttype, knowledgecontrolreason, taskscount, registrationtype, logintype, allownavigatequestions, shuffleanswers, isdeleted, maincompanyid) 
VALUES (@id, @employeeid, @groupid, @starttime, @finishtime, @concreteemployeeid, @examareas, @mistakescount, @isfinished, @ispassed, @attempttype, @knowledgecontrolreason, 0, 0, 0, false, false, false, @maincompanyid)";
            foreach (var entity in entities)
            {
                // Keys match the placeholders in the VALUES list; the main company id is null when
                // no main company is mapped.
                var param = new Dictionary<string, object>()
                {
                    { "@id", entity.Id },
                    { "@employeeid", entity.EmployeeMapped.Id },
                    { "@groupid", entity.GroupMapped.Id },
                    { "@starttime", entity.StartTime },
                    { "@finishtime", entity.FinishTime },
                    { "@concreteemployeeid", entity.ConcreteEmployeeId },
                    { "@examareas", (entity as ProfileAttemptSchema).ExamAreas },
                    { "@mistakescount", entity.MistakesCount },
                    { "@isfinished", entity.IsFinished },
                    { "@ispassed", (entity as ProfileAttemptSchema).IsPassed },
                    { "@attempttype", (int)entity.AttemptType },
                    { "@knowledgecontrolreason", (int)(entity as ProfileAttemptSchema).KnowledgeControlReason.Value },
                    { "@maincompanyid", (entity as ProfileAttemptSchema).CachedMainCompanyMapped?.Id }
                };
                // Runs once per entity, so an empty argument list executes nothing.
                _nativeDbConnection.ExecuteScalar(q, param);
            }
        }
    }
}
