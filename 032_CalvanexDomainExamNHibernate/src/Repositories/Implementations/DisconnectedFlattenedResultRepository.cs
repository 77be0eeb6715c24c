/*
 * Reads exam attempt results with one hand-built SQL query per call and reshapes the flat rows
 * into grouped pages. BuildSql wraps a base-class CTE that defines resultTable in a UNION ALL: one
 * row carries only the total count, and the other rows carry the paged attempts, optionally joined
 * to their question tasks. Filter and FetchAttempts read that row set through fixed column indexes
 * into private AttemptResultExtended rows and keep the count aside. The rows are then grouped in
 * memory by the paging group column and projected into result groups; with ticket answers, the
 * repeated per-answer rows are folded back into one result per attempt. The index constants, the
 * SELECT list order and the NULL padding of the count row must stay in step.
 */
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// Queries go through INativeDbConnection with SQL strings built here, while BuildWithParts,
    /// GenerateOrderByPart, GenerateRangePart and ModifyPagingValues come from
    /// DisconnectedExamAttemptBaseRepository.
    /// </summary>
    public class DisconnectedFlattenedResultRepository : DisconnectedExamAttemptBaseRepository, IDisconnectedAttemptRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;
        private readonly Guid _nodeId;

        /// <summary>
        /// Positions of columns in each reader row. Indexes 0 to 25 follow the base SELECT list in
        /// BuildSql in the same order, so moving a column on either side makes the reader take the
        /// wrong value or throw on a type mismatch.
        /// </summary>
        private const int Id = 0;
        private const int MaterialFullName = 1;
        private const int TicketNumber = 2;
        private const int AttemptType = 3;
        private const int LastProtocolNumber = 4;
        private const int RegistryNumber = 5;
        private const int IsPassed = 6;
        private const int IsFinished = 7;
        private const int GroupName = 8;
        private const int StartTime = 9;
        private const int FinishTime = 10;

        private const int ConcreteEmployeeId = 11;
        private const int EmployeeFullName = 12;
        private const int EmployeeCompany = 13;
        private const int ExamAreas = 14;
        private const int StudyFlows = 15;
        private const int ProctoringStatus = 16;
        private const int ProctoringScore = 17;
        private const int ProctoringReportLink = 18;
        private const int ExamPhotoFixationUrl = 19;

        /// <summary>
        /// Indexes 20 to 25 close the base list. Indexes 26 (ResponsibleFullName) to 32
        /// (TasksCount) exist only when BuildSql gets extended true, which is why only
        /// FetchAttempts reads them.
        /// </summary>
        private const int CachedEmployeeId = 20;
        private const int Status = 21;
        private const int MistakesCount = 22;
        private const int DisplayEmployeeFullName = 23;
        private const int DisplayEmployeeCompany = 24;
        private const int ProctoringStatusTypeCol = 25;
        private const int ResponsibleFullName = 26;
        private const int EmployeePositions = 27;
        private const int MaxErrorsCount = 28;
        private const int GroupId = 29;
        private const int UniqueId = 30;
        private const int EmployeeNumber = 31;
        private const int TasksCount = 32;

        /// <summary>
        /// Indexes 33 to 41 exist only when BuildSql gets includeTicketAnswers true. They follow
        /// selectTasksFields in order: aqt.Id, IsAnswered, IsCorrect, Order, AnswerText,
        /// GivenAnswerNumbersMapped, AnswerTimestamp, cq.text, QuestionMainImg.
        /// </summary>
        private const int AttemptQuestionTaskId = 33;
        private const int IsAnswered = 34;
        private const int IsCorrect = 35;
        private const int Order = 36;
        private const int AnswerText = 37;
        private const int GivenAnswerNumbersMapped = 38;
        private const int AnswerTimestamp = 39;
        private const int QuestionText = 40;
        private const int QuestionMainImg = 41;

        /// <summary>
        /// In the count row, COUNT(*) is the third column, after two NULLs, so it shares index 2
        /// with TicketNumber in the data rows.
        /// </summary>
        private const int totalCountIndex = 2;

        public DisconnectedFlattenedResultRepository(INativeDbConnection nativeDbConnection, Guid nodeId)
        {
            _nativeDbConnection = nativeDbConnection;
            _nodeId = nodeId;
        }

        /// <summary>
        /// Returns one page of attempt results without the extended columns or ticket answers. It
        /// runs the query, keeps the count row's value as TotalCount, maps every other row to an
        /// AttemptResultExtended, and groups the rows by paging.GroupByColumn.
        /// </summary>
        public GroupedEntitiesPage<AttemptResult> Filter(ExtendedAttemptFilter filter, GroupingPagingValues paging)
        {
            // -1 marks that the count row has not been read yet. COUNT(*) is never negative, so
            // after the first row the check in the reader no longer matches.
            int totalCount = -1;

            var filterCopy = filter;

            // When the filter names no attempts, AllEntities is set to true. The query is then
            // built without the extended columns and without the task join, so rows use indexes 0
            // to 25 only.
            filterCopy.AllEntities = filterCopy.Attempts is null || filterCopy.Attempts.Count == 0;
            (var sql, var parameters) = this.BuildSql(filterCopy, paging, false, false);

            // The node id is added to the parameter set returned by BuildSql before the query
            // runs.
            parameters.Add("@nodeId", _nodeId);
            // Rows are collected in the order the reader returns them. The grouping below then
            // works over this list in memory.
            var lsFlat = new LinkedList<AttemptResultExtended>();
            foreach (var x in _nativeDbConnection.GetList(
                sql, parameters, reader =>
                {
                    // The callback takes the first row it receives as the count row and stores its
                    // value. It returns null for that row so the data mapping below is skipped.
                    if (totalCount < 0)
                    {
                        totalCount = reader.GetInt32(totalCountIndex);
                        // The null returned here is the first element of the sequence, and Skip(1)
                        // drops it, so only attempt rows reach lsFlat.
                        return null; // не нужен
                    }
                        
                    // IsFinished can be read without a null check because the SELECT wraps it in
                    // COALESCE(..., false).
                    bool isPassed = reader.GetBoolean(IsPassed);
                    bool isFinished = reader.GetBoolean(IsFinished);
                    var attemptId = reader.GetGuid(Id);
                    var employeeId = reader.GetGuid(ConcreteEmployeeId);

                    // Nullable text columns fall back to empty strings. TicketNumber and
                    // ProctoringStatus stay null when NULL, a missing FinishTime becomes
                    // default(DateTime), a missing MistakesCount becomes 0, and a missing status
                    // type becomes ProctoringStatusType.Unknown. The proctoring score and report
                    // link columns are selected but not read here.
                    return new AttemptResultExtended
                    {
                        Id = attemptId,
                        AttemptId = attemptId,
                        AttemptType = (AttemptType)reader.GetInt32(AttemptType),
                        TicketNumber = reader.IsDBNull(TicketNumber) ? default(int?) : reader.GetInt32(TicketNumber),
                        MaterialFullName = !reader.IsDBNull(MaterialFullName) ? reader.GetString(MaterialFullName) : string.Empty,
                        Status = !reader.IsDBNull(Status) ? reader.GetString(Status) : string.Empty,
                        StartTime = reader.GetDateTime(StartTime),
                        FinishTime = reader.IsDBNull(FinishTime) ? default(DateTime) : reader.GetDateTime(FinishTime),
                        ExamAreas = Profile.DeserializeExamAreas(!reader.IsDBNull(ExamAreas) ? reader.GetString(ExamAreas) : null).ToList(),
                        LastProtocolNumber = !reader.IsDBNull(LastProtocolNumber) ? reader.GetString(LastProtocolNumber) : string.Empty,
                        RegistryNumber = !reader.IsDBNull(RegistryNumber) ? reader.GetString(RegistryNumber) : string.Empty,
                        GroupName = !reader.IsDBNull(GroupName) ? reader.GetString(GroupName) : string.Empty,
                        StudyFlows = !reader.IsDBNull(StudyFlows) ? reader.GetString(StudyFlows) : string.Empty,
                        ProctoringStatus = reader.IsDBNull(ProctoringStatus) ? default(bool?) : reader.GetBoolean(ProctoringStatus),
                        ExamPhotoFixationUrl = ConvertPhotoResultFromString(!reader.IsDBNull(ExamPhotoFixationUrl) ? reader.GetString(ExamPhotoFixationUrl) : string.Empty),
                        EmployeeFullName = !reader.IsDBNull(EmployeeFullName) ? reader.GetString(EmployeeFullName) : string.Empty,
                        EmployeeCompany = !reader.IsDBNull(EmployeeCompany) ? reader.GetString(EmployeeCompany) : string.Empty,
                        ConcreteEmployeeId = employeeId,
                        EmployeeIdAsString = employeeId.ToString(),
                        CachedEmployeeId = reader.GetInt32(CachedEmployeeId),
                        MistakesCount = !reader.IsDBNull(MistakesCount) ? reader.GetInt32(MistakesCount) : 0,
                        DisplayEmployeeFullName = !reader.IsDBNull(DisplayEmployeeFullName) ? reader.GetString(DisplayEmployeeFullName) : string.Empty,
                        DisplayEmployeeCompany = !reader.IsDBNull(DisplayEmployeeCompany) ? reader.GetString(DisplayEmployeeCompany) : string.Empty,
                        ProctoringStatusType = (ProctoringStatusType)(!reader.IsDBNull(ProctoringStatusTypeCol) ? reader.GetInt32(ProctoringStatusTypeCol) : (int)ProctoringStatusType.Unknown),
                        IsPassed = isPassed,
                        IsFinished = isFinished
                    };
                }).Skip(1))
            {
                lsFlat.AddLast(x);
            }

            // The grouping and projection are deferred LINQ. They run only when the caller
            // enumerates Groups, over the already filled lsFlat.
            var groups = lsFlat
                .AsQueryable()
                .ApplyGrouping(null, paging.GroupByColumn)
                .Select(g =>
                {
                    // The first row of each group supplies the display name and company for the
                    // whole group.
                    var attemptGorup = g.FirstOrDefault();

                    var displayName = attemptGorup?.DisplayEmployeeFullName;

                    // The group key is converted to text, so the group name is the grouped
                    // column's value as a string.
                    var groupName = Convert.ToString(g.Key);
                    
                    // Without the task join each row is one attempt, so the group's rows are
                    // simply cast to the base AttemptResult type.
                    return new EntitiesGroup<AttemptResult>
                    {
                        GroupName = groupName,
                        DisplayName = displayName,
                        Company = WrapEmployeeCompanyName(attemptGorup.DisplayEmployeeCompany),
                        Entities = g.Select(a => (AttemptResult)a),
                    };
                });

            // TotalCount counts all rows of resultTable before the range part is applied, so it
            // can be larger than the number of attempts on this page.
            return new GroupedEntitiesPage<AttemptResult>()
            {
                TotalCount = totalCount,
                Groups = groups
            };
        }

        /// <summary>
        /// Parses the stored JSON list of photo results and rewrites each entry's Url. An empty Url
        /// gets the placeholder image path, and any other Url gets the "/!/evidence/" prefix, so
        /// "a.jpg" becomes "/!/evidence/a.jpg". If deserialization yields null, the ?. skips the
        /// rewrite and null is returned.
        /// </summary>
        private static ICollection<PhotoResult> ConvertPhotoResultFromString(string examPhotoFixationUrl)
        {
            var photoResult = JsonSerializer.DeserializeFromString<ICollection<PhotoResult>>(examPhotoFixationUrl);

            photoResult?.ToList().ForEach(x =>
            {
                x.Url = string.IsNullOrEmpty(x.Url)
                    ? "/Content/Images/photo-black.png"
                    : "/!/evidence/" + x.Url;
            });

            return photoResult;
        }

        /// <summary>
        /// Puts the name in parentheses by using it as the separator between "(" and ")", so "Acme"
        /// becomes "(Acme)". A null, empty or whitespace name gives null.
        /// </summary>
        private static string WrapEmployeeCompanyName(string companyName) =>
            !string.IsNullOrWhiteSpace(companyName)
                ? string.Join(companyName, "(", ")")
                : null;
        
        /// <summary>
        /// Returns one page of extended attempt results, with per-question answers when
        /// filter.IncludeTicketAnswers is set. The query always includes the extended columns. With
        /// answers it has one row per attempt and joined task, and those rows are folded back into
        /// one result per attempt.
        /// </summary>
        public ExtendedGroupedEntitiesPage<ExtendedAttemptResult> FetchAttempts(ExtendedAttemptFilter filter, GroupingPagingValues paging)
        {
            // The -1 sentinel works the same way as in Filter: the first row read is taken as the
            // count row.
            int totalCount = -1;

            var lsFlat = new LinkedList<AttemptResultExtended>();

            var filterCopy = filter;

            // AllEntities is derived the same way as in Filter. BuildSql is called with extended
            // true and with the filter's IncludeTicketAnswers, so indexes 26 to 32, and 33 to 41
            // when answers are included, are present in every data row.
            filterCopy.AllEntities = filterCopy.Attempts is null || filterCopy.Attempts.Count == 0;
            (var sql, var parameters) = this.BuildSql(filterCopy, paging, filter.IncludeTicketAnswers, true);
            foreach (var x in _nativeDbConnection.GetList(
                sql, parameters, reader =>
                {
                    if (totalCount < 0)
                    { 
                        totalCount = reader.GetInt32(totalCountIndex);
                        return null; // не нужен
                    }

                    bool isPassed = reader.GetBoolean(IsPassed);
                    bool isFinished = reader.GetBoolean(IsFinished);
                    // Missing task and mistake counts are treated as 0, which also keeps the
                    // percentage below from dividing by zero.
                    int tasksCount = !reader.IsDBNull(TasksCount) ? reader.GetInt32(TasksCount) : 0;
                    int mistakesCount = !reader.IsDBNull(MistakesCount) ? reader.GetInt32(MistakesCount) : 0;

                    // The percentage stays null when there are no tasks, and later it is shown as
                    // "-".
                    float? rightAnswers = default;
                    if (tasksCount > 0)
                    {
                        // The cast makes this a float division. For example, 20 tasks and 3
                        // mistakes give 17 / 20 * 100 = 85, and 30 tasks and 13 mistakes give 17 /
                        // 30 * 100 ≈ 56.67.
                        rightAnswers = (float)(tasksCount - mistakesCount) / tasksCount * 100f;
                    }

                    // These defaults are what rows get when answers are not requested. In that
                    // case the columns are not in the row set, and reading them would fail.
                    int taskId = default;
                    var isAnswered = default(bool);
                    var isCorrect = default(bool);
                    var order = default(int);
                    var answerText = string.Empty;
                    var givenAnswerNumbersMapped = string.Empty;
                    var answerTimestamp = default(DateTime);
                    var questionText = string.Empty;
                    var questionMainImg = string.Empty;

                    // A LEFT JOIN leaves these columns NULL for an attempt with no matching task.
                    // Such an attempt still gives one row, read as task id 0, false, empty text
                    // and a default timestamp.
                    if (filter.IncludeTicketAnswers)
                    {
                        taskId = !reader.IsDBNull(AttemptQuestionTaskId) ? reader.GetInt32(AttemptQuestionTaskId) : 0;
                        isAnswered = !reader.IsDBNull(IsAnswered) && reader.GetBoolean(IsAnswered);
                        isCorrect = !reader.IsDBNull(IsCorrect) && reader.GetBoolean(IsCorrect);
                        order = !reader.IsDBNull(Order) ? reader.GetInt32(Order) : 0;
                        givenAnswerNumbersMapped = !reader.IsDBNull(GivenAnswerNumbersMapped) ? reader.GetString(GivenAnswerNumbersMapped) : string.Empty;
                        answerTimestamp = reader.IsDBNull(AnswerTimestamp) ? default(DateTime) : reader.GetDateTime(AnswerTimestamp);
                        questionText = !reader.IsDBNull(QuestionText) ? reader.GetString(QuestionText) : string.Empty;
                        questionMainImg = !reader.IsDBNull(QuestionMainImg) ? reader.GetString(QuestionMainImg) : string.Empty;
                        answerText = !reader.IsDBNull(AnswerText) ? reader.GetString(AnswerText) : string.Empty;
                    }

                    var attemptId = reader.GetGuid(Id);
                    var employeeId = reader.GetGuid(ConcreteEmployeeId);
                    
                    // Attempt-level fields are mapped as in Filter, plus the extended columns and
                    // the per-row answer values. With answers included, every row of the same
                    // attempt repeats the same attempt fields.
                    return new AttemptResultExtended
                    {
                        Id = attemptId,
                        AttemptId = attemptId,
                        AttemptType = (AttemptType)reader.GetInt32(AttemptType),
                        TicketNumber = reader.IsDBNull(TicketNumber) ? default(int?) : reader.GetInt32(TicketNumber),
                        MaterialFullName = !reader.IsDBNull(MaterialFullName) ? reader.GetString(MaterialFullName) : string.Empty,
                        Status = !reader.IsDBNull(Status) ? reader.GetString(Status) : string.Empty,
                        StartTime = reader.GetDateTime(StartTime),
                        FinishTime = reader.IsDBNull(FinishTime) ? default(DateTime) : reader.GetDateTime(FinishTime),
                        ExamAreas = Profile.DeserializeExamAreas(!reader.IsDBNull(ExamAreas) ? reader.GetString(ExamAreas) : null).ToList(),
                        LastProtocolNumber = !reader.IsDBNull(LastProtocolNumber) ? reader.GetString(LastProtocolNumber) : string.Empty,
                        RegistryNumber = !reader.IsDBNull(RegistryNumber) ? reader.GetString(RegistryNumber) : string.Empty,
                        GroupName = !reader.IsDBNull(GroupName) ? reader.GetString(GroupName) : string.Empty,
                        StudyFlows = !reader.IsDBNull(StudyFlows) ? reader.GetString(StudyFlows) : string.Empty,
                        ProctoringStatus = reader.IsDBNull(ProctoringStatus) ? default(bool?) : reader.GetBoolean(ProctoringStatus),
                        ProctoringScore = reader.IsDBNull(ProctoringScore) ? default(int?) : reader.GetInt32(ProctoringScore),
                        ProctoringReportLink = !reader.IsDBNull(ProctoringReportLink) ? reader.GetString(ProctoringReportLink) : string.Empty,
                        ExamPhotoFixationUrl = ConvertPhotoResultFromString(!reader.IsDBNull(ExamPhotoFixationUrl) ? reader.GetString(ExamPhotoFixationUrl) : string.Empty),
                        
                        EmployeeFullName = !reader.IsDBNull(EmployeeFullName) ? reader.GetString(EmployeeFullName) : string.Empty,
                        EmployeeCompany = !reader.IsDBNull(EmployeeCompany) ? reader.GetString(EmployeeCompany) : string.Empty,
                        ConcreteEmployeeId = employeeId,
                        EmployeeIdAsString = employeeId.ToString(),
                        CachedEmployeeId = reader.GetInt32(CachedEmployeeId),
                        EmployeePositions = !reader.IsDBNull(EmployeePositions) ? reader.GetString(EmployeePositions) : string.Empty,
                        ResponsibleFullName = !reader.IsDBNull(ResponsibleFullName) ? reader.GetString(ResponsibleFullName) : string.Empty,
                        MaxErrorsCount = !reader.IsDBNull(MaxErrorsCount) ? reader.GetInt32(MaxErrorsCount) : 0,
                        GroupId = !reader.IsDBNull(GroupId) ? reader.GetInt32(GroupId) : 0,

                        IsAnswered = isAnswered,
                        IsCorrect = isCorrect,
                        AnswerText = answerText,
                        GivenAnswerNumbersMapped = givenAnswerNumbersMapped,
                        AnswerTimestamp = answerTimestamp,
                        QuestionText = questionText,
                        QuestionMainImg = questionMainImg,
                        RightAnswersPercent = rightAnswers,

                        IsPassed = isPassed,
                        IsFinished = isFinished,
                        MistakesCount = mistakesCount,
                        DisplayEmployeeFullName = !reader.IsDBNull(DisplayEmployeeFullName) ? reader.GetString(DisplayEmployeeFullName) : string.Empty,
                        DisplayEmployeeCompany = !reader.IsDBNull(DisplayEmployeeCompany) ? reader.GetString(DisplayEmployeeCompany) : string.Empty,
                        UniqueId = !reader.IsDBNull(UniqueId) ? reader.GetGuid(UniqueId): Guid.Empty,
                        EmployeeNumber = !reader.IsDBNull(EmployeeNumber) ? reader.GetString(EmployeeNumber) : string.Empty,

                        AttemptQuestionTaskId = taskId,
                        Order = order
                    };
                }).Skip(1))
            {
                lsFlat.AddLast(x);
            }
            // Without answers each row is one attempt, so groups are projected directly. With
            // answers, rows are first regrouped by attempt id.
            if (!filter.IncludeTicketAnswers)
            {
                var groups = lsFlat
                .AsQueryable()
                .ApplyGrouping(null, paging.GroupByColumn)
                .Select(g =>
                {
                    // The first row of each group supplies the display name, company and current
                    // group for the whole group.
                    var attemptGorup = g.FirstOrDefault();

                    var displayName = attemptGorup?.DisplayEmployeeFullName;

                    var groupName = Convert.ToString(g.Key);

                    // Each row becomes an ExtendedAttemptResult. IsPassed uses `is true`, so any
                    // value other than true becomes false. The percentage is formatted with "0.#",
                    // so 56.67 shows as "56.7", and null shows as "-".
                    return new ExtendedEntitiesGroup<ExtendedAttemptResult>
                    {
                        GroupName = groupName,
                        DisplayName = displayName,
                        Company = WrapEmployeeCompanyName(attemptGorup.DisplayEmployeeCompany),
                        CurrentGroupName = attemptGorup.GroupName,
                        CurrentGroupId = attemptGorup.GroupId,
                        Entities = g.Select(a => new ExtendedAttemptResult
                        {
                            IsPassed = a.IsPassed is true,
                            IsFinished = a.IsFinished,
                            EmployeeCompany = a.EmployeeCompany,
                            EmployeeNumber = a.EmployeeNumber,
                            ResponsibleFullName = a.ResponsibleFullName,
                            MaxErrorsCount = a.MaxErrorsCount,
                            ErrorsCount = a.MistakesCount,
                            RightAnswersPercent = a.RightAnswersPercent?.ToString("0.#") ?? "-",
                            EmployeeFullName = a.EmployeeFullName,
                            EmployeePositions = a.EmployeePositions,

                            AttemptId = a.Id,
                            AttemptType = a.AttemptType,
                            TicketNumber = a.TicketNumber,
                            MaterialFullName = a.MaterialFullName,
                            MaterialId = a.UniqueId,
                            Status = a.Status,
                            StartTime = a.StartTime,
                            FinishTime = a.FinishTime,
                            ExamAreas = a.ExamAreas,
                            LastProtocolNumber = a.LastProtocolNumber,
                            RegistryNumber = a.RegistryNumber,
                            GroupId = a.GroupId,
                            GroupName = a.GroupName,
                            StudyFlows = a.StudyFlows,
                            ProctoringStatus = a.ProctoringStatus,
                            ProctoringScore = a.ProctoringScore,
                            ProctoringReportLink = a.ProctoringReportLink
                        }),
                    };
                });

                // TotalCount counts attempts in resultTable, not joined answer rows, because
                // COUNT(*) runs before the join.
                return new ExtendedGroupedEntitiesPage<ExtendedAttemptResult>()
                {
                    TotalCount = totalCount,
                    Groups = groups
                };
            }
            else
            {
                // Rows here are one per attempt per joined task. Groups by the paging column are
                // built first, and then rows inside each group are regrouped by attempt Id.
                var groups = lsFlat
                .AsQueryable()
                .ApplyGrouping(null, paging.GroupByColumn)
                .Select(g =>
                {
                    // The row with the highest CachedEmployeeId represents the group. Its
                    // EmployeeFullName, not the display name used in the other branch, becomes the
                    // group's DisplayName.
                    var attemptGorup = g.OrderByDescending(c => c.CachedEmployeeId).FirstOrDefault();

                    var displayName = attemptGorup?.EmployeeFullName;

                    var groupName = Convert.ToString(g.Key);

                    // Company and current group come from the same representative row as the
                    // display name.
                    return new ExtendedEntitiesGroup<ExtendedAttemptResult>
                    {
                        GroupName = groupName,
                        DisplayName = displayName,
                        Company = WrapEmployeeCompanyName(attemptGorup.DisplayEmployeeCompany),
                        CurrentGroupName = attemptGorup.GroupName,
                        CurrentGroupId = attemptGorup.GroupId,
                        Entities = g.GroupBy(a => a.Id).Select(gg =>
                        {
                            // The first row of an attempt supplies the attempt-level fields. They
                            // are the same on all its rows because they come from one row of the
                            // paged subquery.
                            var attemptGroup = gg.FirstOrDefault();
                            // Each row of the attempt becomes one task schema carrying its answer,
                            // question text and image, and a stub attempt holding only the attempt
                            // id. The query is deferred until the ToList below.
                            var ticketAnswers = gg.Select(e => new AttemptQuestionTaskSchema
                            {
                                Id = e.AttemptQuestionTaskId,
                                IsAnswered = e.IsAnswered,
                                IsCorrect = e.IsCorrect,
                                Order = e.Order,
                                AnswerText = e.AnswerText,
                                GivenAnswerNumbersMapped = e.GivenAnswerNumbersMapped,
                                AnswerTimestamp = e.AnswerTimestamp,
                                QuestionMapped = new CachedQuestionSchema
                                {
                                    Text = e.QuestionText,
                                    QuestionMainImg = e.QuestionMainImg
                                },
                                AttemptMapped = new ExamAttemptSchema
                                {
                                    Id = e.AttemptId,
                                }
                            });

                            // The fields match the non-answer branch. TicketAnswers wraps each
                            // task schema together with the attempt type and stores the results as
                            // a list of AttemptQuestionTask.
                            return new ExtendedAttemptResult
                            {
                                IsPassed = attemptGroup.IsPassed is true,
                                IsFinished = attemptGroup.IsFinished,
                                EmployeeCompany = attemptGroup.EmployeeCompany,
                                EmployeeNumber = attemptGroup.EmployeeNumber,
                                ResponsibleFullName = attemptGroup.ResponsibleFullName,
                                MaxErrorsCount = attemptGroup.MaxErrorsCount,
                                ErrorsCount = attemptGroup.MistakesCount,
                                RightAnswersPercent = attemptGroup.RightAnswersPercent?.ToString("0.#") ?? "-",
                                EmployeeFullName = attemptGroup.EmployeeFullName,
                                EmployeePositions = attemptGroup.EmployeePositions,

                                AttemptId = attemptGroup.Id,
                                AttemptType = attemptGroup.AttemptType,
                                TicketNumber = attemptGroup.TicketNumber,
                                MaterialFullName = attemptGroup.MaterialFullName,
                                MaterialId = attemptGroup.UniqueId,
                                Status = attemptGroup.Status,
                                StartTime = attemptGroup.StartTime,
                                FinishTime = attemptGroup.FinishTime,
                                ExamAreas = attemptGroup.ExamAreas,
                                LastProtocolNumber = attemptGroup.LastProtocolNumber,
                                RegistryNumber = attemptGroup.RegistryNumber,
                                GroupId = attemptGroup.GroupId,
                                GroupName = attemptGroup.GroupName,
                                StudyFlows = attemptGroup.StudyFlows,
                                ProctoringStatus = attemptGroup.ProctoringStatus,
                                ProctoringScore = attemptGroup.ProctoringScore,
                                ProctoringReportLink = attemptGroup.ProctoringReportLink,

                                TicketAnswers = ticketAnswers
                                    .Select(aqt => new AttemptQuestionTaskProtocolWrapper(aqt, attemptGroup.AttemptType))
                                    .Cast<AttemptQuestionTask>()
                                    .ToList()
                            };
                        })
                    };
                });

                return new ExtendedGroupedEntitiesPage<ExtendedAttemptResult>()
                {
                    TotalCount = totalCount,
                    Groups = groups
                };
            }
        }

        /// <summary>
        /// Builds the full query text and its parameters. The resultTable CTE comes from
        /// BuildWithParts. It is followed by a count row and then by the paged rows, which are
        /// optionally widened with the extended columns and joined to their tasks. The NULL padding
        /// of the count row grows with each optional column block so both UNION ALL branches have
        /// the same width.
        /// </summary>
        private (string, Dictionary<string, object>) BuildSql(ExtendedAttemptFilter filter, GroupingPagingValues paging, bool includeTicketAnswers, bool extended)
        {
            (var sql, var parameters) = this.BuildWithParts(filter, extended);

            // Each optional fragment starts empty, so the plain query gets no join, no extra
            // columns and no outer ordering.
            var withAttemptQuestionTaskCountJoin = string.Empty;

            var selectTasksFields = string.Empty;
            var selectTasksNulls = string.Empty;
            var selectExtendedNulls = string.Empty;
            var generalOrderByCondition = string.Empty;

            // Paging first goes through ModifyPagingValues. GenerateOrderByPart and
            // GenerateRangePart then read it, and GenerateGeneralOrderByPart reads the same object
            // later.
            ModifyPagingValues(paging);
            string orderByPart = GenerateOrderByPart(paging);
            string rangePart = this.GenerateRangePart(paging);
            
            // The 26 base columns, in the order given by indexes 0 to 25. IsFinished is coalesced
            // to false here.
            var select = @"
        t.Id,
        t.MaterialFullName,
        t.TicketNumber,
        t.AttemptType,
        t.LastProtocolNumber,
        t.RegistryNumber,
        t.IsPassed,
        COALESCE(t.IsFinished, false) AS IsFinished,
        t.GroupName,
        t.StartTime,
        t.FinishTime,
        t.ConcreteEmployeeId,
        t.EmployeeFullName,
        t.EmployeeCompanyName,
        t.ExamAreas,
        t.StudyFlows,
        t.ProctoringStatus,
        t.ProctoringScore,
        t.ProctoringReportLink,
        t.ExamPhotofixationUrl,
        t.cachedemployeeid,
        t.status,
        t.MistakesCount,
        t.DisplayEmployeeFullName,
        t.DisplayEmployeeCompany,
        t.proctoringStatusType
";
            if (extended)
            {
                // The seven extended columns, at indexes 26 to 32. The leading comma continues the
                // base list.
                select += @"
        ,t.ResponsiblePersonefullname, 
        t.Positions,
        t.Maxerrors,
        t.GroupId,
        t.UniqueId,
        t.EmployeeNumber,
        t.taskscount
";
                // Seven NULLs keep the count row as wide as the seven extended columns.
                selectExtendedNulls = ",NULL,NULL,NULL,NULL,NULL,NULL,NULL";
            }

            if (includeTicketAnswers)
            {
                // Tasks are joined only when the attempt is finished or the task was answered. The
                // LEFT JOINs keep attempts that have no such task.
                withAttemptQuestionTaskCountJoin = @"
    LEFT JOIN attemptquestiontasks aqt ON aqt.attemptid = t.id AND (t.IsFinished OR aqt.IsAnswered)
    LEFT JOIN cachedquestions cq ON cq.id = aqt.questionid ";
                selectTasksFields = @", aqt.Id, aqt.IsAnswered, aqt.IsCorrect, aqt.Order, aqt.AnswerText, aqt.GivenAnswerNumbersMapped, aqt.AnswerTimestamp, cq.text, cq.QuestionMainImg";
                // Nine NULLs match the nine task and question columns above.
                selectTasksNulls = ",NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL";
                // The outer ordering is needed only with the join, so that an attempt's answer
                // rows come out together and sorted by task id.
                generalOrderByCondition = GenerateGeneralOrderByPart(paging);
            }

            // The count row reads all of resultTable. The data branch orders and cuts resultTable
            // to the page in an inner subquery before joining tasks, so the page limit applies to
            // attempts and not to answer rows.
            var resSql = @"
WITH " + sql + @"
SELECT NULL,NULL,COUNT(*),NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL,NULL" + selectExtendedNulls + selectTasksNulls + @"
FROM resultTable 
UNION ALL
SELECT *
FROM 
(
    SELECT " + select + selectTasksFields + @"
    FROM 
    (
        SELECT *
        FROM resultTable
        " + orderByPart + @"
        " + rangePart + @"
    ) t
    " + withAttemptQuestionTaskCountJoin + @"
    " + generalOrderByCondition + @"
) as finalTable";

            return (resSql, parameters);
        }

        /// <summary>
        /// Builds the ORDER BY applied after the task join. Every form ends with t.id and then
        /// aqt.Id, so rows of one attempt stay adjacent in task order.
        /// </summary>
        private static string GenerateGeneralOrderByPart(GroupingPagingValues paging)
        {
            string orderByPart;
            // The row sort is descending unless SortAsc is exactly true, so null also gives DESC.
            string sortOrder = "DESC";
            if (paging.SortAsc == true)
            {
                sortOrder = "ASC";
            }

            // End-to-end sorting orders employees by the smallest or largest group-column value
            // among their rows. It then orders by the column itself.
            if (paging.EndToEndSorting)
            {
                string sortGroupsOrder = "DESC";
                string sqlFun = "MAX";
                if (paging.SortGroupsAsc == null)
                {
                    // A null group sort direction is written back to the caller's paging object as
                    // ascending.
                    paging.SortGroupsAsc = true;
                }
                // Ascending group order pairs with MIN and descending with MAX, so each employee
                // is placed by its first value in that direction.
                if (paging.SortGroupsAsc == true)
                {
                    sortGroupsOrder = "ASC";
                    sqlFun = "MIN";
                }

                // The group sort column falls back to the grouping column.
                var groupsColumn = QuoteColumn(paging.SortGroupsByColumn ?? paging.GroupByColumn);
                orderByPart = $@"ORDER BY {sqlFun}({groupsColumn}) OVER(PARTITION BY t.concreteemployeeid) {sortGroupsOrder}, {groupsColumn} {sortGroupsOrder}, t.id ASC, aqt.Id ASC";
            }
            else
            {
                // Groups are ordered ascending by the group sort column, and rows within them by
                // the requested column in sortOrder.
                orderByPart = $@"ORDER BY {QuoteColumn(paging.SortGroupsByColumn ?? paging.GroupByColumn)}, {QuoteColumn(paging.SortByColumn)} {sortOrder}, t.id ASC, aqt.Id ASC";
            }

            return orderByPart;
        }

        /// <summary>
        /// Turns a column name into a quoted reference on alias t. The name is lower-cased and
        /// embedded double quotes are doubled, so EmployeeFullName becomes t."employeefullname" and
        /// a"b becomes t."a""b".
        /// </summary>
        private static string QuoteColumn(string column) =>
            "t.\"" + (column ?? string.Empty).ToLowerInvariant().Replace("\"", "\"\"") + "\"";

        /// <summary>
        /// One flattened reader row. It derives from AttemptResult so Filter can cast it directly,
        /// and it carries the extra employee, extended and per-answer values that FetchAttempts
        /// projects from.
        /// </summary>
        private class AttemptResultExtended : AttemptResult
        {
            public virtual Guid Id { get; set; }
            public string EmployeeFullName { get; set; }
            public string EmployeeMainCompanyName { get; set; }
            public Guid ConcreteEmployeeId { get; set; }
            public string EmployeeIdAsString { get; set; }
            public int CachedEmployeeId { get; set; }
            public string EmployeePositions { get; set; }
            public string ResponsibleFullName { get; set; }
            public int MaxErrorsCount { get; set; }
            public int TasksCount { get; set; }
            public int GroupId { get; set; }

            /// <summary>
            /// These answer values are filled only when ticket answers are requested. Otherwise
            /// they keep the defaults set in FetchAttempts.
            /// </summary>
            public bool IsAnswered { get; set; }
            public bool IsCorrect { get; set; }
            public string AnswerText { get; set; }
            public string GivenAnswerNumbersMapped { get; set; }
            public DateTime AnswerTimestamp { get; set; }
            public string QuestionText { get; set; }
            public string QuestionMainImg { get; set; }
            /// <summary>
            /// Null when the attempt has no tasks. Otherwise it is a 0 to 100 percentage of correct
            /// answers.
            /// </summary>
            public float? RightAnswersPercent { get; set; }
            public string EmployeeNumber { get; set; }
            public Guid UniqueId { get; set; }


            /// <summary>
            /// Task id from the joined row. It is 0 when the LEFT JOIN found no task.
            /// </summary>
            public int AttemptQuestionTaskId { get; set; }
            public int Order { get; set; }
            public string DisplayEmployeeFullName { get; set; }
            public string DisplayEmployeeCompany { get; set; }
        }
    }
}
