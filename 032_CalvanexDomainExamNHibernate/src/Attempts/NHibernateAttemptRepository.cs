/*
 * Reads exam attempts from NHibernate-mapped schema records and turns them into domain attempt
 * objects, paged result lists and protocol data. Single attempts and plain lists load
 * AttemptSchema rows through a repository from _repoFactory and pass them through MapAttempt,
 * which picks a wrapper class by attempt type. Paged listings start from a filtered
 * FlattenedResult query and count distinct attempt ids. They then collapse duplicate flattened
 * rows by grouping on every selected column and let the paging values cut the page. FetchAttempts
 * also joins exam-attempt and employee data and can attach ticket answers in a second pass.
 * Deletion only sets the IsDeleted flag, and Add and Update are not supported.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NHibernate.Linq;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Exam.Attempts;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.NHibernate.Schema.Views;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    using Attempt = Calvanex.Domain.Exam.Entities.Attempt;
    /// <summary>
    /// Репозиторий для работы с попытками
    /// </summary>
    public class NHibernateAttemptRepository : IAttemptRepository
    {
        /// <summary>
        /// Source of typed repositories; each method asks it for a fresh repository for the schema,
        /// flattened view or entity it needs.
        /// </summary>
        private readonly IRepositoryFactory _repoFactory;
        /// <summary>
        /// Creates the units of work that the two Filter overloads, DeleteById and
        /// GetFirstAttemptIdHasAnswer wrap their queries in; only DeleteById commits one.
        /// </summary>
        private readonly IUnitOfWorkFactory _uowFactory;
        /// <summary>
        /// Passed to every attempt wrapper built in MapAttempt; this class does not call it itself.
        /// </summary>
        private readonly INodesRepository _nodesRepository;

        /// <summary>
        /// Конструктор репозитория попыток
        /// </summary>
        public NHibernateAttemptRepository(IRepositoryFactory repoFactory, IUnitOfWorkFactory uowFactory, INodesRepository nodesRepository)
        {
            // All three dependencies are required; a null one fails here with the parameter name
            // instead of later inside a query.
            if (repoFactory == null)
                throw new ArgumentNullException("repoFactory");
            if (uowFactory == null)
                throw new ArgumentNullException("uowFactory");
            if (nodesRepository == null)
                throw new ArgumentNullException("nodesRepository");

            this._repoFactory = repoFactory;
            this._uowFactory = uowFactory;
            this._nodesRepository = nodesRepository;
        }

        /// <summary>
        /// Turns a stored attempt record into its domain wrapper by attempt type. PrepareExam and
        /// BaseExam share ExamAttemptWrapepr, while PrepareExamFull has its own wrapper. Each
        /// branch casts to the matching schema subclass, so a record whose runtime class disagrees
        /// with its AttemptType throws InvalidCastException, and a null record throws when the
        /// switch reads AttemptType. Being virtual, it can be overridden to map further types.
        /// </summary>
        protected virtual Attempt MapAttempt(AttemptSchema attemptSchema)
        {
            switch (attemptSchema.AttemptType)
            {
                case AttemptType.PrepareExam:
                case AttemptType.BaseExam:
                    return new ExamAttemptWrapepr((ExamAttemptSchema) attemptSchema, this._nodesRepository);

                case AttemptType.PrepareOnCourse:
                    return new PrepareOnCourseAttemptWrapper((PrepareOnCourseAttemptSchema)attemptSchema, this._nodesRepository);
                case AttemptType.PrepareOnTopic:
                    return new PrepareOnTopicAttemptWrapper((PrepareOnTopicAttemptSchema)attemptSchema, this._nodesRepository);
                case AttemptType.PrepareExamFull:
                    return new PrepareExamAttemptWrapepr((PrepareExamAttemptSchema) attemptSchema, this._nodesRepository);
                case AttemptType.Profile:
                    return new ProfileAttemptSchemaWrapper((ProfileAttemptSchema)attemptSchema, this._nodesRepository);
                default:
                    // Any AttemptType value without a case above ends mapping here, with the value
                    // in the message.
                    throw new InvalidOperationException("Unknown attempt type value: " + attemptSchema.AttemptType);
            }
        }

        /// <summary>
        /// Marks several attempts as deleted by setting IsDeleted on each loaded record. Unlike
        /// DeleteById, it opens no unit of work and calls no Commit itself. An empty sequence does
        /// nothing.
        /// </summary>
        public void Delete(IEnumerable<Guid> ids)
        {
            var schemaRepo = _repoFactory.CreateFor<AttemptSchema, Guid>();
            foreach (var id in ids)
                schemaRepo.LoadById(id).IsDeleted = true;
        }

        /// <summary>
        /// Получить запрос фильтра попыток тестирования
        /// </summary>
        private IQueryable<FlattenedResult> GetAttemptsFilterQuery(AttemptsFilter filter)
        {
            // AttemptsFilterApplier turns the filter into conditions on the flattened view; the
            // query is only composed here and runs when a caller counts or enumerates it.
            var applier = new AttemptsFilterApplier(filter);
            var flattenedRepo = this._repoFactory.CreateFor<FlattenedResult, Guid>();
            return applier.ApplyTo(flattenedRepo);
        }

        /// <summary>
        /// Получить попытку по ИД.
        /// </summary>
        public Attempt GetById(Guid id)
        {
            var schemaRepo = this._repoFactory.CreateFor<AttemptSchema, Guid>();
            // The record is read by id without checking IsDeleted, so an attempt marked deleted is
            // still returned and mapped.
            AttemptSchema attemptSchema = schemaRepo.GetById(id);

            return this.MapAttempt(attemptSchema);
        }

        /// <summary>
        /// Получить все попытки
        /// </summary>
        public IEnumerable<Attempt> GetAll()
        {
            var schemaRepo = this._repoFactory.CreateFor<AttemptSchema, Guid>();
            // Deleted attempts are excluded; the query runs on enumeration, and each record is
            // mapped lazily as the caller iterates the result.
            IEnumerable<AttemptSchema> schemas = schemaRepo.Where(x => !x.IsDeleted).AsEnumerable();
            return schemas.Select(this.MapAttempt);
        }

        /// <summary>
        /// Получить попытки, которые были начаты на текущий день
        /// учитывая переданные данные
        /// </summary>
        public IEnumerable<Attempt> GetAllForToday(ICollection<int> groupIds, ICollection<Guid> studyFlowsIds)
        {
            var schemaRepo = _repoFactory.CreateFor<AttemptSchema, Guid>();
            // DateTime.Today is the local calendar day: StartTime must fall in [midnight today,
            // midnight tomorrow), so an attempt started at 23:59 counts and one started at 00:00
            // the next day does not.
            var query = schemaRepo.Where(x => !x.IsDeleted && x.StartTime >= DateTime.Today && x.StartTime < DateTime.Today.AddDays(1));
            // Employee filtering applies only when at least one collection is non-null and
            // non-empty; null and empty both mean no restriction.
            if (groupIds != null && groupIds.Count > 0 || studyFlowsIds != null && studyFlowsIds.Count > 0)
            {
                // Inner join to employees on ConcreteEmployeeId, so once filtering is on, an
                // attempt whose employee id has no Employee row is dropped.
                var joinedQuery = from fr in query
                    join e in JALNOTIX.Core.Data.Repository.Of<Employee, Guid>() on fr.ConcreteEmployeeId equals e.Id
                    select new { fr, e };
                // The group filter also requires the employee to be active; when both filters are
                // given, an attempt must pass both.
                if (groupIds != null && groupIds.Count > 0)
                    joinedQuery = joinedQuery.Where(r => groupIds.Contains(r.e.Group.Id) && r.e.IsActive);
                // Matches when the employee belongs to at least one of the requested study flows.
                if (studyFlowsIds != null && studyFlowsIds.Count > 0)
                    joinedQuery = joinedQuery.Where(r => r.e.StudyFlows.Any(st => studyFlowsIds.Contains(st.Id)));
                // Projects back to the attempt records so the mapping below is the same whether or
                // not the join was used.
                query = joinedQuery.Select(r => r.fr);
            }
            return query.AsEnumerable().Select(this.MapAttempt);
        }

        /// <summary>
        /// Goes through GetById, so a deleted attempt still yields a protocol, and then copies its
        /// fields with MapProtocolData.
        /// </summary>
        public ProtocolData GetProtocol(Guid id) => MapProtocolData(this.GetById(id));

        #region Паггинация

        /// <summary>
        /// Получить список пагинации с результатами тестирования
        /// </summary>
        /// <param name="filter">Параметры фильтра</param>
        /// <param name="paging">Параметры постраничной работы</param>
        public EntitiesPage<AttemptResult> Filter(AttemptsFilter filter, PagingValues paging)
        {
            // The unit of work spans both the count query and the page query.
            using (_uowFactory.Create())
            {
                IQueryable<FlattenedResult> query = this.GetAttemptsFilterQuery(filter);
                // The pager total counts distinct attempt ids; Distinct makes an attempt that
                // appears on several flattened rows count once.
                int totalSize = query
                    .Select(fr => fr.Id)
                    .Distinct()
                    .Count();
                // Grouping on every displayed column and selecting only the key removes repeated
                // rows for the same attempt. Status is computed inside the key: empty while
                // unfinished, otherwise the localized passed or not-passed text; for example,
                // IsFinished true and IsPassed false give NotPassed.
                var groupQuery = from fr in query
                    group fr by new
                    {
                        fr.Id,
                        fr.MaterialFullName,
                        fr.TicketNumber,
                        fr.AttemptType,
                        fr.LastProtocolNumber,
                        fr.RegistryNumber,
                        fr.IsPassed,
                        fr.IsFinished,
                        fr.GroupName,
                        fr.StartTime,
                        fr.FinishTime,
                        fr.EmployeeIdAsString,
                        fr.EmployeeId,
                        fr.EmployeeNumber,
                        fr.EmployeeFullName,
                        fr.EmployeeCompanyName,
                        fr.EmployeePlacementName,
                        fr.EmployeeFullNameAndCompany,
                        fr.ExamAreas,
                        fr.StudyFlows,
                        fr.ProctoringStatus,
                        fr.CourseId,
                        Status = !fr.IsFinished ? "" : (fr.IsPassed ? Calvanex.I18N.Domain.Attempt.Passed : Calvanex.I18N.Domain.Attempt.NotPassed)
                    }
                    into g
                    select g.Key;
                var attemptsPage = new EntitiesPage<AttemptResult>();
                attemptsPage.TotalCount = totalSize;
                // Paging cuts the deduplicated rows before projection; a missing FinishTime
                // becomes DateTime.MinValue, and the stored ExamAreas value is expanded by
                // Profile.DeserializeExamAreas.
                attemptsPage.Entities = paging.ApplyTo(groupQuery).Select(a => new AttemptResult
                {
                    AttemptId = a.Id,
                    AttemptType = a.AttemptType,
                    TicketNumber = a.TicketNumber,
                    MaterialFullName = a.MaterialFullName,
                    Status = a.Status,
                    StartTime = a.StartTime,
                    FinishTime = a.FinishTime ?? DateTime.MinValue,
                    ExamAreas = Profile.DeserializeExamAreas(a.ExamAreas).ToList(),
                    LastProtocolNumber = a.LastProtocolNumber,
                    RegistryNumber = a.RegistryNumber,
                    GroupName = a.GroupName,
                    StudyFlows = a.StudyFlows,
                    ProctoringStatus = a.ProctoringStatus
                }).ToList();

                return attemptsPage;
            }
        }

        /// <summary>
        /// The same rows as Filter(filter, PagingValues), grouped by paging.GroupByColumn; the total
        /// counts distinct attempt ids.
        /// </summary>
        public GroupedEntitiesPage<AttemptResult> Filter(AttemptsFilter filter, GroupingPagingValues paging)
        {
            using (_uowFactory.Create())
            {
                IQueryable<FlattenedResult> query = this.GetAttemptsFilterQuery(filter);
                int totalSize = query
                    .Select(fr => fr.Id)
                    .Distinct()
                    .Count();
                // Same deduplicating key as the ungrouped Filter; paging.ApplyTo then forms and
                // pages the groups whose Key and rows are read below.
                var groupQuery = from fr in query
                    group fr by new
                    {
                        fr.Id,
                        fr.MaterialFullName,
                        fr.TicketNumber,
                        fr.AttemptType,
                        fr.LastProtocolNumber,
                        fr.RegistryNumber,
                        fr.IsPassed,
                        fr.IsFinished,
                        fr.GroupName,
                        fr.StartTime,
                        fr.FinishTime,
                        fr.EmployeeIdAsString,
                        fr.EmployeeId,
                        fr.EmployeeNumber,
                        fr.EmployeeFullName,
                        fr.EmployeeCompanyName,
                        fr.EmployeePlacementName,
                        fr.EmployeeFullNameAndCompany,
                        fr.ExamAreas,
                        fr.StudyFlows,
                        fr.ProctoringStatus,
                        fr.CourseId,
                        Status = !fr.IsFinished ? "" : (fr.IsPassed ? Calvanex.I18N.Domain.Attempt.Passed : Calvanex.I18N.Domain.Attempt.NotPassed)
                    }
                    into g
                    select g.Key;

                // ToList materializes the paged groups before the in-memory Select builds each
                // EntitiesGroup.
                return new GroupedEntitiesPage<AttemptResult>
                {
                    TotalCount = totalSize,
                    Groups = paging.ApplyTo(groupQuery).ToList()
                        .Select(g =>
                        {
                            // The first row of a group supplies its display name and company; a
                            // group with no rows gets null for both.
                            var first = g.FirstOrDefault();
                            return new EntitiesGroup<AttemptResult>
                            {
                                GroupName = Convert.ToString(g.Key),
                                DisplayName = first?.EmployeeFullName,
                                Company = WrapEmployeeCompanyName(first?.EmployeeCompanyName),
                                Entities = g.Select(a => new AttemptResult
                                {
                                    AttemptId = a.Id,
                                    AttemptType = a.AttemptType,
                                    TicketNumber = a.TicketNumber,
                                    MaterialFullName = a.MaterialFullName,
                                    Status = a.Status,
                                    StartTime = a.StartTime,
                                    FinishTime = a.FinishTime ?? DateTime.MinValue,
                                    ExamAreas = Profile.DeserializeExamAreas(a.ExamAreas).ToList(),
                                    LastProtocolNumber = a.LastProtocolNumber,
                                    RegistryNumber = a.RegistryNumber,
                                    GroupName = a.GroupName,
                                    StudyFlows = a.StudyFlows,
                                    ProctoringStatus = a.ProctoringStatus
                                }).ToList()
                            };
                        }).ToList()
                };
            }
        }

        /// <summary>
        /// Parses the JSON list of photo results stored on an exam attempt and rewrites each Url
        /// for display. An empty or null Url becomes noPhotoUrl, and any other gets the
        /// /!/evidence/ prefix, so "a.jpg" becomes "/!/evidence/a.jpg". The ?. skips the rewrite
        /// when deserialization yields null.
        /// </summary>
        private static ICollection<PhotoResult> ConvertPhotoResultFromString(string examPhotoFixationUrl)
        {
            var result = JsonSerializer.DeserializeFromString<ICollection<PhotoResult>>(examPhotoFixationUrl);
            result?.ToList().ForEach(x => x.Url = string.IsNullOrEmpty(x.Url) ? noPhotoUrl : "/!/evidence/" + x.Url);
            return result;
        }

        /// <summary>
        /// Image path shown for a photo entry that has no Url.
        /// </summary>
        private const string noPhotoUrl = "/Content/Images/photo-black.png";

        private static string WrapEmployeeCompanyName(string companyName)
        {
            if (companyName == null)
                return null;
            // Join places the name between the two separators, so "Name" becomes "(Name)"; null is
            // handled above because Join treats a null separator as empty and would give "()".
            return string.Join(companyName, new[] { "(", ")" });
        }

        /// <summary>
        /// Builds the extended, grouped attempt page, and unlike Filter it opens no unit of work of
        /// its own. Flattened rows are inner-joined to exam attempt records and to employees, so
        /// attempts with no ExamAttemptSchema row or no matching employee are left out. The joins
        /// add positions, course id, current group, responsible person, error limit and task
        /// counts.
        /// </summary>
        public ExtendedGroupedEntitiesPage<ExtendedAttemptResult> FetchAttempts(ExtendedAttemptFilter filter, GroupingPagingValues paging)
        {
            IQueryable<FlattenedResult> query = GetAttemptsFilterQuery(filter);

            var queryWithEduProgramName =
                from fr in query
                join eas in _repoFactory.CreateFor<ExamAttemptSchema, Guid>() on fr.Id equals eas.Id
                join e1 in _repoFactory.CreateFor<Employee, Guid>() on eas.ConcreteEmployeeId equals e1.Id
                select new
                {
                    fr.Id,
                    fr.EmployeeIdAsString,
                    fr.EmployeeId,
                    fr.EmployeeFullName,
                    EmployeePositions = eas.EmployeeMapped.Positions,
                    fr.IsPassed,
                    fr.IsFinished,
                    fr.AttemptType,
                    fr.MaterialFullName,
                    CourseUniqueId = eas.TestMapped.UniqueId,
                    fr.EmployeeCompanyName,
                    fr.EmployeeFullNameAndCompany,
                    fr.EmployeeNumber,
                    fr.ExamAreas,
                    fr.TicketNumber,
                    fr.StartTime,
                    fr.FinishTime,
                    fr.LastProtocolNumber,
                    fr.RegistryNumber,
                    GroupId = e1.Group.Id,
                    fr.GroupName,
                    ResponsibleFullName = eas.ResponsiblePersoneMapped.FullName,
                    fr.StudyFlows,
                    MaxErrorsCount = eas.TestMapped.MaxErrors,
                    MistakesCount = eas.MistakesCount,
                    TasksCount = eas.TasksCount,
                    fr.ProctoringStatus,
                    fr.EmployeePlacementName,
                    fr.CachedEmployeeId
                };

            // The total counts distinct attempt ids after the joins, so attempts the joins dropped
            // are not counted.
            var totalCount = queryWithEduProgramName
                .Select(fr => fr.Id)
                .Distinct()
                .Count();
            // Same deduplicating group-by as Filter, extended with the joined columns;
            // CachedEmployeeId is kept so each page group can choose its representative row below.
            var groupQuery = from fr in queryWithEduProgramName
                             group fr by new
                             {
                                 fr.Id,
                                 fr.EmployeeIdAsString,
                                 fr.EmployeeId,
                                 fr.EmployeeFullName,
                                 fr.EmployeePositions,
                                 fr.IsPassed,
                                 fr.IsFinished,
                                 fr.AttemptType,
                                 fr.MaterialFullName,
                                 fr.CourseUniqueId,
                                 fr.EmployeeCompanyName,
                                 fr.EmployeeFullNameAndCompany,
                                 fr.EmployeeNumber,
                                 fr.ExamAreas,
                                 fr.TicketNumber,
                                 fr.StartTime,
                                 fr.FinishTime,
                                 fr.LastProtocolNumber,
                                 fr.RegistryNumber,
                                 fr.GroupId,
                                 fr.GroupName,
                                 fr.ResponsibleFullName,
                                 fr.StudyFlows,
                                 fr.MaxErrorsCount,
                                 fr.MistakesCount,
                                 fr.TasksCount,
                                 fr.ProctoringStatus,
                                 fr.EmployeePlacementName,
                                 Status = !fr.IsFinished ? "" : (fr.IsPassed ? Calvanex.I18N.Domain.Attempt.Passed : Calvanex.I18N.Domain.Attempt.NotPassed),
                                 fr.CachedEmployeeId
                             }
                             into g
                             select g.Key;

            // Filled as a side effect while rows are projected. The ToList calls below force that
            // projection, so the list is complete before the ticket answer lookup reads it.
            var attemptIds = new List<Guid>();

            var page = new ExtendedGroupedEntitiesPage<ExtendedAttemptResult>()
            {
                TotalCount = totalCount,
                Groups = paging.ApplyTo(groupQuery).ToList()
                    .Select(g =>
                    {
                        // The row with the highest CachedEmployeeId supplies the group's display
                        // name, company and current group.
                        var firstGroupItem = g.OrderByDescending(c => c.CachedEmployeeId).FirstOrDefault();
                        return new ExtendedEntitiesGroup<ExtendedAttemptResult>
                        {
                            GroupName = Convert.ToString(g.Key),
                            DisplayName = firstGroupItem?.EmployeeFullName,
                            Company = firstGroupItem != null && firstGroupItem.EmployeeCompanyName != null ? WrapEmployeeCompanyName(firstGroupItem.EmployeeCompanyName) : firstGroupItem.EmployeeCompanyName,
                            CurrentGroupName = firstGroupItem.GroupName,
                            CurrentGroupId = firstGroupItem.GroupId,
                            Entities = g.Select(fr =>
                            {
                                // Share of correct answers, computed in float as (TasksCount -
                                // MistakesCount) / TasksCount * 100, and null when there are no
                                // tasks. For example, 20 tasks with 3 mistakes give 85, and 3
                                // tasks with 1 mistake give 66.666…, shown as "66.7" by the "0.#"
                                // format; null is shown as "-".
                                var rightAnswersPercent = fr.TasksCount == 0 ? null : (float?)(fr.TasksCount - fr.MistakesCount) / fr.TasksCount * 100;
                                // Any repeated id is removed by Distinct before the answer
                                // queries.
                                attemptIds.Add(fr.Id);
                                return new ExtendedAttemptResult
                                {
                                    IsPassed = fr.IsPassed,
                                    IsFinished = fr.IsFinished,
                                    EmployeeCompany = fr.EmployeeCompanyName,
                                    EmployeeFullName = fr.EmployeeFullName,
                                    EmployeePositions = fr.EmployeePositions,
                                    EmployeeNumber = fr.EmployeeNumber,
                                    AttemptId = fr.Id,
                                    AttemptType = fr.AttemptType,
                                    TicketNumber = fr.TicketNumber,
                                    MaterialFullName = fr.MaterialFullName,
                                    MaterialId = fr.CourseUniqueId,
                                    Status = fr.Status,
                                    StartTime = fr.StartTime,
                                    FinishTime = fr.FinishTime ?? DateTime.MinValue,
                                    ExamAreas =
                                        Profile.DeserializeExamAreas(fr.ExamAreas)
                                            .ToList(),
                                    LastProtocolNumber = fr.LastProtocolNumber,
                                    RegistryNumber = fr.RegistryNumber,
                                    GroupId = fr.GroupId,
                                    GroupName = fr.GroupName,
                                    ResponsibleFullName = fr.ResponsibleFullName,
                                    StudyFlows = fr.StudyFlows,
                                    MaxErrorsCount = fr.MaxErrorsCount,
                                    ErrorsCount = fr.MistakesCount,
                                    RightAnswersPercent = rightAnswersPercent?.ToString("0.#") ?? "-",
                                    ProctoringStatus = fr.ProctoringStatus
                                };
                            }).ToList()
                        };
                    }).ToList()
            };

            // Ticket answers need extra queries, so they are loaded only when the filter asks for
            // them.
            if (!filter.IncludeTicketAnswers)
            {
                return page;
            }

            // A capacity of one and a half times the collected id count avoids rehashing while the
            // dictionary fills.
            var ticketAnswersByAttemptIds = new Dictionary<Guid, ICollection<AttemptQuestionTaskSchema>>(attemptIds.Count + attemptIds.Count / 2);
            var repo = _repoFactory.CreateFor<AttemptQuestionTaskSchema, int>();
            // Ids are queried in ChunkBy(500) batches so each Contains list stays bounded. Because
            // ids are made distinct first, each attempt id lands in only one chunk, so the Add
            // below never meets a duplicate key.
            foreach (var chunk in attemptIds.Distinct().ToList().ChunkBy(500))
            {
                // Same visibility rule as MapProtocolData: every task of a finished attempt, only
                // the answered tasks of an unfinished one. Only the listed columns are read, then
                // rebuilt in memory into detached AttemptQuestionTaskSchema objects whose question
                // and attempt are stubs carrying just the text, image and id. The GroupBy runs in
                // memory after AsEnumerable.
                var chunkResult = repo.Fetch(aqt => aqt.QuestionMapped)
                    .Where(aqt => chunk.Contains(aqt.AttemptMapped.Id) && (aqt.AttemptMapped.IsFinished || aqt.IsAnswered))
                    .Select(aqt => new
                    {
                        aqt.Id,
                        aqt.IsAnswered,
                        aqt.IsCorrect,
                        aqt.Order,
                        aqt.AnswerText,
                        aqt.GivenAnswerNumbersMapped,
                        aqt.AnswerTimestamp,
                        QuestionText = aqt.QuestionMapped.Text,
                        QuestionMainImg = aqt.QuestionMapped.QuestionMainImg,
                        AttemptId = aqt.AttemptMapped.Id,
                    })
                    .AsEnumerable().Select(e => new AttemptQuestionTaskSchema()
                    {
                        Id = e.Id,
                        IsAnswered = e.IsAnswered,
                        IsCorrect = e.IsCorrect,
                        Order = e.Order,
                        AnswerText = e.AnswerText,
                        GivenAnswerNumbersMapped = e.GivenAnswerNumbersMapped,
                        AnswerTimestamp = e.AnswerTimestamp,
                        QuestionMapped = new CachedQuestionSchema()
                        {
                            Text = e.QuestionText,
                            QuestionMainImg = e.QuestionMainImg,
                        },
                        AttemptMapped = new ExamAttemptSchema()
                        {
                            Id = e.AttemptId
                        }
                    })
                    .GroupBy(aqt => aqt.AttemptMapped.Id);
                foreach (var answersByAttemptId in chunkResult)
                {
                    ticketAnswersByAttemptIds.Add(answersByAttemptId.Key, answersByAttemptId.ToList());
                }
            }

            // Attempts without any visible task are not in the dictionary and keep TicketAnswers
            // unchanged.
            foreach (var result in page.Groups.SelectMany(g => g.Entities))
            {
                if (ticketAnswersByAttemptIds.TryGetValue(result.AttemptId, out var answersByQuestions))
                {
                    // Each task is wrapped with its attempt's type, as in the protocol, and
                    // exposed as AttemptQuestionTask.
                    result.TicketAnswers = answersByQuestions
                        .Select(aqt => new AttemptQuestionTaskProtocolWrapper(aqt, result.AttemptType))
                        .Cast<AttemptQuestionTask>()
                        .ToList();
                }
            }

            return page;
        }

        #endregion

        /// <summary>
        /// Удалить сущность
        /// </summary>
        /// <param name="id">ИД сущности</param>
        public void DeleteById(Guid id)
        {
            // Single delete inside its own unit of work, committed here; the record stays in
            // storage with IsDeleted set, and GetAll and GetAllForToday then skip it.
            using (IUnitOfWork uow = this._uowFactory.Create())
            {
                var repository = this._repoFactory.CreateFor<AttemptSchema, Guid>();
                AttemptSchema attemptSchema = repository.GetById(id);
                attemptSchema.IsDeleted = true;
                uow.Commit();
            }
        }

        /// <summary>
        /// Attempts are not written through this repository; Update and Add always throw
        /// NotSupportedException.
        /// </summary>
        public void Update(Attempt entity) => throw new NotSupportedException();

        public Guid Add(Attempt entity) => throw new NotSupportedException();

        /// <summary>
        /// Copies the attempt's test, employee and timing data into ProtocolData. A null
        /// MistakesCount becomes 0. TicketAnswers is a deferred query over the tasks: every task
        /// when the attempt is finished, only answered ones otherwise.
        /// </summary>
        private static ProtocolData MapProtocolData(Attempt attempt)
        {
            var isFinished = attempt.IsFinished;
            var result = new ProtocolData
            {
                AttemptId = attempt.Id,
                Attempt = attempt,
                CourseName = Convert.ToString(attempt.Test),
                IsFinished = isFinished,
                AllowedMistakesCount = attempt.Test.MaxErrors,
                MistakesCount = attempt.MistakesCount ?? 0,
                AttemptStartTime = attempt.StartTime,
                AttemptFinishTime = attempt.FinishTime,
                EmployeeCompany = Convert.ToString(attempt.Employee.Company),
                CompanyInn = attempt.Employee.Company?.INN,
                EmployeeFullName = Convert.ToString(attempt.Employee),
                EmployeeName = attempt.Employee.Name,
                EmployeeSurname = attempt.Employee.Surname,
                EmployeeThirdName = attempt.Employee.ThirdName,
                EmployeeNumber = attempt.Employee.Number,
                EmployeePosition = Convert.ToString(attempt.Employee.Positions),
                EmployeeSnils = attempt.Employee.Snils,
                EmployeeCitizenship = attempt.Employee.Citizenship,
                EmployeeIdentificationNumber = attempt.Employee.IdentificationNumber,
                TicketAnswers = attempt.Tasks
                    .Where(t => isFinished || t.IsAnswered)
                    .Select(t => new AttemptQuestionTaskProtocolWrapper(t, attempt.AttemptType)),
                IsQuestionnaire = attempt.Test.IsQuestionnaire
            };
            // The type checks are separate ifs, so an attempt matching several patterns gets every
            // matching block in this order, and later blocks overwrite IsPassed and
            // KnowledgeControlReason.
            if (attempt is PrepareExamAttempt prepareExamAttempt)
            {
                result.CourseTicketNumber = prepareExamAttempt.Ticket.Number;
                result.IsPassed = prepareExamAttempt.IsPassed;
            }
            if (attempt is ProfileAttempt profileAttempt)
            {
                result.IsPassed = profileAttempt.IsPassed;
                result.KnowledgeControlReason = profileAttempt.KnowledgeControlReason;
            }
            if (attempt is ExamAttempt examAttempt)
            {
                result.AttemptResponsibleFullName = Convert.ToString(examAttempt.ResponsiblePersone);
                result.ProctoringStatus = examAttempt.ProctoringStatus;
                result.ProctoringScore = examAttempt.ProctoringScore;
                result.ProctoringReportLink = examAttempt.ProctoringReportLink;
                result.ProctoringMetrics = examAttempt.ProctoringMetrics;
                // The stored photo JSON becomes PhotoResult items with display Urls, as described
                // at ConvertPhotoResultFromString.
                result.ExamPhotoFixationUrl = ConvertPhotoResultFromString(examAttempt.ExamPhotoFixationUrl);
                result.KnowledgeControlReason = examAttempt.KnowledgeControlReason;
            }
            result.Attempt.IpAddress = attempt.IpAddress;
            return result;
        }

        /// <summary>
        /// Только ответили на вопросы
        /// </summary>
        public List<Guid> GetFirstAttemptIdHasAnswer(List<Guid> ids)
        {
            var list = new List<Guid>();
            using (_uowFactory.Create())
            {
                // Returns the input ids that have at least one answered task. The query yields one
                // id per answered task, so an attempt with three answered tasks appears three
                // times, and ids with no answered task are absent.
                list = _repoFactory.CreateFor<AttemptQuestionTaskSchema, int>().Where(aqt => ids.Contains(aqt.AttemptMapped.Id) && aqt.IsAnswered).Select(aqt => aqt.AttemptMapped.Id).ToList();
            }

            return list;
        }
    }
}
