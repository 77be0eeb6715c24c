/*
 * Turns an orl template into an Excel XML spreadsheet (SpreadsheetML) and writes it to a stream.
 * Execute first resolves a protocol's commission by name. Then, inside one unit of work, either a
 * model transformer declared in the template builds the model, or BindModel fills the model's
 * value dictionary from repositories and posted strings and CreateContext converts those values to
 * the template's declared variable types. The resulting execution context drives a chain of static
 * writers: workbook attributes and non-worksheet children, then one worksheet with its table,
 * rows, options and page breaks. The DOM provider is shared state, and the transform path adds
 * variable declarations to it.
 */
namespace Calvanex.Reporting.Orl
{
    using System;
    using Calvanex.Domain.LearningCenter.Repositories.Implementations;
    using Calvanex.Domain.LearningCenter.Views;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Calvanex.Courses;
    using Calvanex.Domain;
    using Calvanex.Domain.Common;
    using Calvanex.Domain.Exam;
    using Calvanex.Domain.Exam.Entities;
    using Calvanex.Domain.Exam.Entities.Pseudo;
    using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
    using Calvanex.Domain.Exam.NHibernate.Schema;
    using Calvanex.Domain.Exam.ProfileResults;
    using Calvanex.Domain.LearningCenter.Entities;
    using Calvanex.Domain.LearningCenter.NotPersisted;
    using Calvanex.I18N;
    using Calvanex.Reporting.Orl.Expressions;
    using Calvanex.Reporting.Services;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Data;
    using JALNOTIX.Core.Data.NHibernate;
    using JALNOTIX.Core.Extensions;
    using ServiceStack.Text;
    using AttemptType = Calvanex.Domain.Exam.AttemptType;

    /// <summary>
    /// Интерпретатор orl-шаблонов.
    /// </summary>
    public class OrlInterpreter
    {
        #region Поля

        /// <summary>
        /// The _dom.
        /// </summary>
        internal OrlDomProvider _dom;

        /// <summary>
        /// The _transform.
        /// </summary>
        private Lazy<TransformModelStatement> _transform;

        /// <summary>
        /// The unit of work.
        /// </summary>
        private IUnitOfWorkFactory _unitOfWork;

        #endregion

        #region Конструкторы и деструкторы

        /// <summary>
        /// Initializes a new instance of the <see cref="OrlInterpreter"/> class.
        /// </summary>
        /// <param name="dom">
        /// The dom.
        /// </param>
        public OrlInterpreter(OrlDomProvider dom)
        {
            // The provider lives as long as the instance. Its Variables list is read by
            // CreateContext and BindModel and can be extended by EnssureProtocolModelVariables, so
            // such additions persist into later Execute calls on the same interpreter.
            _dom = dom;
            // Lazy, so the template rows are scanned for a transform statement only on first use,
            // and the result, including null when there is none, is reused afterwards.
            _transform = new Lazy<TransformModelStatement>(GetTransform);
            // The factory is taken from the executing module once, at construction; Execute opens
            // all its units of work from it.
            _unitOfWork = PContext.ExecutingModule.Database.UnitOfWorkFactory;
        }

        #endregion

        #region Методы

        /// <summary>
        /// The get transform.
        /// </summary>
        /// <returns>
        /// </returns>
        private TransformModelStatement GetTransform()
        {
            // SingleOrDefault yields null when no row carries a transform statement and throws
            // when more than one does, so a template may declare at most one.
            return
                _dom.Rows.SelectMany(r => r.Statements).OfType<TransformModelStatement>().SingleOrDefault();
        }

        /// <summary>
        /// The try get collection type.
        /// </summary>
        /// <param name="collection">
        /// The collection.
        /// </param>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <returns>
        /// The try get collection type.
        /// </returns>
        private bool TryGetCollectionType(Type collection, out Type type)
        {
            type = null;
            // Passes when the type itself or any interface it implements is a constructed
            // ICollection<T>, so List<T> and ICollection<T> qualify while a plain IEnumerable<T>
            // does not.
            if (!collection.GetInterfaces().Concat(new[] { collection }).Any(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ICollection<>))) return false;
            // The element type is read from the collection type's own first generic argument, not
            // from the matched interface; the out value therefore stays set even when the entity
            // check below fails.
            type = collection.GetGenericArguments().First();
            // Only element types with int, string or Guid entity ids count, matching the three id
            // types TryGetIdFromValues can parse.
            return typeof(IEntity<int>).IsAssignableFrom(type) || typeof(IEntity<string>).IsAssignableFrom(type)
                   || typeof(IEntity<Guid>).IsAssignableFrom(type);
        }

        /// <summary>
        /// The create context.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <returns>
        /// The create context.
        /// </returns>
        private ExecutionContext CreateContext(OrlModel model)
        {
            // Variable declarations come from the shared provider, while the context gets the DOM
            // returned by CreateIsolatedDom, on which the writers and row statements then work.
            var ctx = new ExecutionContext(_dom.CreateIsolatedDom());
            // для каждой переменной шаблона ищем соответствующие значения с учетом типов,
            foreach (var v in _dom.Variables)
            {
                object val;
                // A declared variable absent from the model is still added, with null, so the
                // template can reference every declared name.
                if (!model.Values.TryGetValue(v.Name, out val)) val = null;

                // Nulls and interface-typed variables, such as collection interfaces, pass through
                // unchanged; every other value is brought to the declared type.
                if (val != null && !v.Type.IsInterface)
                {
                    var enumerableType = typeof(IEnumerable<>).MakeGenericType(v.Type);
                    // A sequence whose elements already have the declared type collapses to its
                    // first element, or to null when empty; for example a string[] {"abc"} bound
                    // to a string variable becomes "abc". Anything else goes through
                    // Convert.ChangeType, which throws when the value is neither of that type nor
                    // convertible to it.
                    if (enumerableType.IsAssignableFrom(val.GetType()))
                    {
                        var enumerator = ((IEnumerable)val).GetEnumerator();
                        val = enumerator.MoveNext() ? enumerator.Current : null;
                    }
                    else val = Convert.ChangeType(val, v.Type);
                }

                ctx.Variables.Add(v.Name, val);
            }

            // группы по пользователю
            if (model.Values.ContainsKey("GroupIdsForUser"))
            {                
                // Copied as-is, outside the declared-variable loop, so the user's group
                // restriction reaches the template even though no variable declares it.
                ctx.Variables.Add("GroupIdsForUser", model.Values["GroupIdsForUser"]);                
            }

            return ctx;
        }

        /// <summary>
        /// Добавляет недостающие переменные, если они указаны в модели, протокола.
        /// </summary>
        private void EnssureProtocolModelVariables()
        {
            // Used on the transform path. Each public instance property of AttemptsProtocolModel
            // that no declared variable names yet gets a placeholder declaration, so a repeated
            // call adds nothing new.
            var varNames = _dom.Variables.Select(v => v.Name).ToList();
            var props = typeof(AttemptsProtocolModel).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (var prop in props)
            {
                if(varNames.Contains(prop.Name))
                    continue;
                var propType = prop.PropertyType;                
                // A Nullable<T> property is declared with T; for example an int? property becomes
                // an int variable.
                if (propType.IsGenericType && typeof(Nullable<>).IsAssignableFrom(propType.GetGenericTypeDefinition()))                
                    propType = propType.GetGenericArguments().First();                
                // This adds to the provider's shared declaration list, not to a per-run copy.
                _dom.Variables.Add(new FakeVariableDeclaration(propType, prop.Name));
            }
        }

        /// <summary>
        /// The bind model.
        /// </summary>        
        /// <param name="orlModel"></param>
        private void BindModel(OrlModel orlModel)
        {
            // The attempts protocol model wins when both are set; the profiles model is used
            // otherwise.
            ProtocolModelBase baseProtocolModel = (ProtocolModelBase)orlModel.ProtocolModel ?? orlModel.ProfilesProtocolModel;
            var nativeConnection = new NativeDbConnectionBasedOnSessionManager();
            // Protocol-like reports read header fields and commissioners from the chosen model;
            // every other report goes through the schedule branch below.
            if (baseProtocolModel != null || (orlModel.ProfilesProtocolModel != null && orlModel.ProfilesProtocolModel.AllEntities)) //Для протокола и для выписки из отчета по профессиям
            {
                // A missing commission id is stored as 0 for the template, while the nullable
                // original is still what GetById receives below.
                int commissionId = baseProtocolModel.CommissionId ?? 0;

                var commissionRepository = Repository.Of<Commission>();
                var commissionersRepository = Repository.Of<Commissioner>();

                orlModel.Values["Number"] = baseProtocolModel.Number;
                orlModel.Values["Date"] = baseProtocolModel.Date;
                orlModel.Values["Company"] = baseProtocolModel.Company;
                orlModel.Values["CompanyInn"] = baseProtocolModel.CompanyInn;
                orlModel.Values["CommissionId"] = commissionId;
                orlModel.Values["Commission"] = commissionRepository.GetById(baseProtocolModel.CommissionId);

                // Explicitly chosen commissioner ids take precedence. Otherwise every commissioner
                // whose commission id equals the stored id is listed, which for a missing
                // commission means id 0.
                if (baseProtocolModel.CommissionersIds != null && baseProtocolModel.CommissionersIds.Any())
                {
                    orlModel.Values["Commissioners"] = commissionersRepository.GetAll()
                        .Where(c => baseProtocolModel.CommissionersIds.Contains(c.Id))
                        .ToList();
                }
                else
                {
                    orlModel.Values["Commissioners"] = commissionersRepository.GetAll()
                            .Where(c => c.Commission.Id == commissionId).ToList();
                }

                if (orlModel.ProfilesProtocolModel != null)
                {                    
                    // Profile results are either loaded one by one from the given ids, keeping
                    // their order, or, for all entities, fetched through the disconnected
                    // repository with a filter built from the model.
                    if (!orlModel.ProfilesProtocolModel.AllEntities)
                    {
                        var profileResultsRepository = Repository.Of<ProfileResultSchema, int>();
                        orlModel.Values["ProfileResults"] = orlModel.ProfilesProtocolModel.ProfileResults.Select(p => profileResultsRepository.LoadById(p)).ToList();
                    }
                    else
                    {
                        var profRepo = new DisconnectedProfileResultSchemaRepository(nativeConnection);
                        var profResultSchemaFilter = FilterGeneratorService.GenerateProfileResultSchemaFilter(orlModel);
                        // Sorted by surname, name and third name joined with spaces, so ties on
                        // surname fall to the name.
                        var profResults = profRepo.GetAll(profResultSchemaFilter).OrderBy(e => string.Join(" ", e.Employee.Surname, e.Employee.Name, e.Employee.ThirdName)).ToList();
                        orlModel.Values["ProfileResults"] = profResults;
                    }
                }
                else if (orlModel.ProtocolModel != null)
                {
                    // переделано на disconnected-репозитории, поэтому получили витиеватый код
                    var attempts = FetchAttemptWithAttemptQuestionTasks(orlModel, nativeConnection, false);
                    orlModel.Values["Attempts"] = attempts.Attempts;
                    orlModel.Values["AttemptQuestionTasks"] = attempts.AttemptQuestionTasks;
                }
            }
            else
            {
                // Created on demand because the code below reads its AllEntities flag, partitions
                // and alternative names.
                if (orlModel.ScheduleModel == null) orlModel.ScheduleModel = new ScheduleModel();
                if (orlModel.BriefingResultsModel != null) //Протокол с брифингов
                {
                    var briefingIntroResultRepository = Repository.Of<BriefingIntroResult>();
                    // Only briefing results whose ids appear in the model's list are loaded.
                    orlModel.Values["BriefingResults"] =
                        briefingIntroResultRepository.Where(e => orlModel.BriefingResultsModel.BriefingResults.Contains(e.Id)).ToList();
                }
                else
                {
                    // Either key supplies the schedule ids. When both exist,
                    // KnowledgeControlSchedule wins because it is assigned second. The stored
                    // value must be a string array or the cast throws.
                    if (orlModel.Values.ContainsKey("AttemptQuestionTasks")) //Выписка из протокола
                        orlModel.ScheduleModel.KnowledgeControlSchedule = (string[])orlModel.Values["AttemptQuestionTasks"];

                    if (orlModel.Values.ContainsKey("KnowledgeControlSchedule")) //Отчет по графику контроля знаний
                        orlModel.ScheduleModel.KnowledgeControlSchedule = (string[])orlModel.Values["KnowledgeControlSchedule"];

                    // Written back so that the loop below finds the ids under the
                    // KnowledgeControlSchedule name, whichever key they came from.
                    orlModel.Values["KnowledgeControlSchedule"] = orlModel.ScheduleModel.KnowledgeControlSchedule.ToArray();
                    // The user's group ids are stored only when non-empty and when both StartDate
                    // and EndDate were posted.
                    if (orlModel.GroupIdsForUser != null && orlModel.GroupIdsForUser.Any() && orlModel.Values.ContainsKey("StartDate") && orlModel.Values.ContainsKey("EndDate"))
                        orlModel.Values["GroupIdsForUser"] = orlModel.GroupIdsForUser;
                    foreach (var v in (_dom.Variables))
                    {
                        // Any variable whose name contains "Materials" triggers this, but it
                        // always rewrites the value stored under exactly "Materials". The first
                        // string is split on '#', blanks are dropped and duplicates removed; for
                        // example "a#b##a" becomes ["a","b"].
                        if (v.Name.Contains("Materials"))
                        {
                            var materials = ((string[])(orlModel.Values["Materials"])).First();
                            string[] arrayMaterials = (materials).Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries).Distinct().ToArray();
                            orlModel.Values["Materials"] = arrayMaterials;
                        }

                        // Fallback value: the compiled default expression when one is declared,
                        // the zero value for value types, null otherwise. Every parse failure
                        // below keeps this value.
                        var val =
                            v.DefaultValue != null ? v.DefaultValue.Compile(null) :
                            v.Type.IsValueType ? Activator.CreateInstance(v.Type) : null;

                        string[] stringValues = null;
                        object ovalue;
                        // Each value read here must be a string array; any other stored type makes
                        // the cast throw.
                        if (orlModel.Values.TryGetValue(v.Name, out ovalue)) stringValues = (string[])ovalue;

                        // The fallback is used when nothing was posted, or when an empty array
                        // arrives and the schedule has neither the all-entities flag nor manual
                        // partitions. In those two cases an empty array still reaches the typed
                        // branch, so the schedule can be built without posted ids.
                        if (((stringValues == null) ||
                             ((stringValues.Length == 0) &&
                              (!orlModel.ScheduleModel.AllEntities && orlModel.ScheduleModel.SchedulePartitions.Count == 0))))
                        {
                            orlModel.Values[v.Name] = val;
                        }
                        else
                        {
                            var value = val;
                            // Schedule for selected rows: records are loaded by the posted ids,
                            // alternative profession names are applied to them, and then each
                            // manual partition is appended as an extra record.
                            if (v.Name == "KnowledgeControlSchedule" && !orlModel.ScheduleModel.AllEntities)
                            {
                                var records = GetMonitoringFlattenedProfileResultById(stringValues);
                                SetAlternativeProfNamesIfExist(records, orlModel.ScheduleModel.AlternativeProfessionNames);
                                foreach (var p in orlModel.ScheduleModel.SchedulePartitions)
                                {
                                    // Appended records skip the alternative-name replacement
                                    // because it ran before them; they take the fixed exam type
                                    // and periodicity set here.
                                    records.Add(new MonitoringFlattenedProfileResult()
                                    {
                                        EmployeeFullName = p.WorkerFullName,
                                        AppointmentName = p.WorkerProfession,
                                        ProfileName = p.MaterialName,
                                        DatePassed = p.LastPassed,
                                        NextDate = p.NextDate,
                                        ExamType = ProfileExamType.InducementOnWork,
                                        Periodicity = 4
                                    });
                                }

                                // Ordering runs after the append, so manual partitions are sorted
                                // in among the loaded records.
                                value = OrderValuesList(records.ToList(), orlModel);

                            }
                            else if (v.Name == "KnowledgeControlSchedule" && orlModel.ScheduleModel.AllEntities)
                            {
                                // A schedule over all entities ignores the posted ids and pages
                                // through the repository using the model's filters and range.
                                value = GetAllMonitoringFlattenedProfileResult(orlModel);
                            }
                            else if (typeof(DateTime).Equals(v.Type))
                            {
                                DateTime dt;
                                // The current culture is tried first and the invariant culture
                                // second; if both fail, the fallback stays.
                                if (DateTime.TryParse(stringValues[0], CultureInfo.CurrentCulture.DateTimeFormat, DateTimeStyles.None, out dt) ||
                                    DateTime.TryParse(stringValues[0], CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None, out dt))
                                    value = dt;
                            }
                            else
                            if (typeof(string).Equals(v.Type))
                            {
                                // Only the first posted value is used and any further ones are
                                // ignored; the numeric branches below do the same.
                                value = stringValues[0];
                            }
                            else if (typeof(int).Equals(v.Type))
                            {
                                int intValue;
                                if (int.TryParse(stringValues[0], out intValue))
                                    value = intValue;
                            }
                            else if (typeof(double).Equals(v.Type))
                            {
                                double doubleValue;
                                // double.TryParse here uses the current culture, so the accepted
                                // decimal separator depends on it.
                                if (double.TryParse(stringValues[0], out doubleValue))
                                    value = doubleValue;
                            }
                            else if (typeof(IEntity).IsAssignableFrom(v.Type)) // виды тестов, темы, категории персонала
                            {
                                // A single entity is resolved through the repository's id type. A
                                // null id type or an unparsable id leaves the fallback.
                                var idType = Repository.GetEntityIdType(v.Type);
                                if (idType != null)
                                {
                                    object obj;
                                    if (TryGetSingleValue(v.Type, idType, stringValues, out obj))
                                        value = obj;
                                }
                            }
                            else if (v.Type.IsGenericType)
                            {
                                // только группы сотрудников и тесты на данный момент
                                Type collectionType;
                                // Entity collections: each posted id loads one entity, and the
                                // results become a List typed by the first loaded element's
                                // runtime type.
                                if (TryGetCollectionType(v.Type, out collectionType))
                                {
                                    var idType = Repository.GetEntityIdType(collectionType);
                                    if (idType != null)
                                    {
                                        var enumerable = GetMultipleValues(collectionType, idType, stringValues);
                                        value = GetTypedList(enumerable);

                                        // Profile result lists get alternative profession names on
                                        // their employees' positions, the same replacement that
                                        // schedule records receive.
                                        if (value is IEnumerable<ProfileResultSchema>) // MonitoringFlattenedProfileResult
                                        {
                                            SetAlternativeProfNamesIfExist((IEnumerable<ProfileResultSchema>)value, orlModel.ScheduleModel.AlternativeProfessionNames);
                                        }
                                    }
                                }
                            }

                            // The converted value replaces the string array, so CreateContext
                            // later sees typed values.
                            orlModel.Values[v.Name] = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves group and study-flow ids, stores them back on the protocol model and filters an
        /// in-memory attempt list. With AllEntities off, the result is just the attempts whose Id
        /// is in the model's Attempts list.
        /// </summary>
        public static List<ExamAttemptSchema> ApplyExamAttemptSchemaFilter(OrlModel orlModel, ICollection<ExamAttemptSchema> attempts)
        {
            if (orlModel.ProtocolModel.AllEntities)
            {
                // Group ids arrive as '_'-separated integers, for example "3_7" gives [3, 7];
                // int.Parse throws on a non-numeric part.
                orlModel.ProtocolModel.GroupIds = !string.IsNullOrEmpty(orlModel.ProtocolModel.GroupIdsString)
                    ? orlModel.ProtocolModel.GroupIdsString.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
                    : new List<int>();

                // A user limited to certain groups has the chosen groups narrowed to those; with
                // none chosen, the user's groups are used whole. For example, user groups [3,5]
                // and chosen [3,7] give [3].
                if (orlModel.ProtocolModel.GroupIdsForUser != null && orlModel.ProtocolModel.GroupIdsForUser.Any())
                {
                    if (orlModel.ProtocolModel.GroupIds.Any())
                    {
                        orlModel.ProtocolModel.GroupIds = orlModel.ProtocolModel.GroupIdsForUser.Intersect(orlModel.ProtocolModel.GroupIds).ToList();
                    }
                    else orlModel.ProtocolModel.GroupIds = orlModel.ProtocolModel.GroupIdsForUser;
                }
                var studyFlowGuid = Guid.Empty;
                // Here the study flow string is split on "#*#" and each part parsed as a Guid. An
                // unparsable part is skipped rather than raising an error.
                orlModel.ProtocolModel.StudyFlowIds = string.IsNullOrWhiteSpace(orlModel.ProtocolModel.StudyFlowIdString) ? new List<Guid>()
                    : orlModel.ProtocolModel.StudyFlowIdString.Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries).Where(s => Guid.TryParse(s, out studyFlowGuid)).Select(Guid.Parse).ToList();
                // Study flows follow the same rule as groups: intersect when both lists exist,
                // otherwise take the user's list.
                if (orlModel.ProtocolModel.StudyFlowIdsForUser != null && orlModel.ProtocolModel.StudyFlowIdsForUser.Any())
                {
                    if (orlModel.ProtocolModel.StudyFlowIds.Any())
                    {
                        orlModel.ProtocolModel.StudyFlowIds = orlModel.ProtocolModel.StudyFlowIdsForUser.Intersect(orlModel.ProtocolModel.StudyFlowIds).ToList();
                    }
                    else orlModel.ProtocolModel.StudyFlowIds = orlModel.ProtocolModel.StudyFlowIdsForUser.ToList();
                }
            }

            // The filter object receives the whole protocol model, including the ids resolved
            // above.
            return orlModel.ProtocolModel.AllEntities
                ? new ExamAttemptSchemaFilter(orlModel.ProtocolModel).ApplyTo(attempts).ToList()
                : attempts.Where(a => orlModel.ProtocolModel.Attempts.Contains(a.Id)).ToList();
        }

        /// <summary>
        /// Builds the parameters for the disconnected attempt query. Only with AllEntities set are
        /// the filter fields copied; otherwise just the explicit attempt ids and the operation id
        /// are passed on.
        /// </summary>
        public static ExamAttemptSchemaRepositoryParams FormFilterForAttempts(OrlModel orlModel)
        {
            var filter = new ExamAttemptSchemaRepositoryParams();
            filter.AllEntities = orlModel.ProtocolModel.AllEntities;
            filter.OperationId = orlModel.ProtocolModel.OperationId;
            if (filter.AllEntities)
            {
                // Attempt types come from SelectedAttemptTypes when it is non-empty, otherwise
                // from the '#'-separated AttemptTypes string; Enum.Parse throws on an unknown
                // name.
                var attemptTypes = orlModel.ProtocolModel.SelectedAttemptTypes?.Count() > 0 ?
                    orlModel.ProtocolModel.SelectedAttemptTypes.Select(x => (DisconnectedAttemptType)Enum.Parse(typeof(DisconnectedAttemptType), x)).ToArray()
                    :
                    (
                        string.IsNullOrEmpty(orlModel.ProtocolModel.AttemptTypes) ? new DisconnectedAttemptType[0] : orlModel.ProtocolModel.AttemptTypes.Split("#").Select(x => (DisconnectedAttemptType)Enum.Parse(typeof(DisconnectedAttemptType), x)).ToArray()
                    );

                // Only the three names mapped below produce an entry; when no types were given at
                // all, all three are used.
                if (attemptTypes.Any())
                {
                    var types = new List<AttemptType>();
                    if (attemptTypes.Contains(DisconnectedAttemptType.Exam))
                        types.Add(AttemptType.Exam);
                    if (attemptTypes.Contains(DisconnectedAttemptType.ProfTrening))
                        types.Add(AttemptType.ProfTrening);
                    if (attemptTypes.Contains(DisconnectedAttemptType.PracticalTask))
                        types.Add(AttemptType.PracticalTask);
                    filter.AttemptTypes = types;
                }
                else
                    filter.AttemptTypes = new List<AttemptType> { AttemptType.Exam, AttemptType.ProfTrening, AttemptType.PracticalTask };

                // An explicit group string is intersected with the user's groups when the user has
                // any. The user's groups apply when no groups are chosen or none of them is allowed.
                filter.GroupIds = string.IsNullOrEmpty(orlModel.ProtocolModel.GroupIdsString)
                ? orlModel.ProtocolModel.GroupIdsForUser
                : FilterDataService.GetIntersectedIds(orlModel.ProtocolModel.GroupIdsForUser,
                    orlModel.ProtocolModel.GroupIdsString.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()).ToList();
                // Profile ids are comma-separated here, unlike the '_' used for groups.
                if (!string.IsNullOrEmpty(orlModel.ProtocolModel.ProfileIdsString))
                {
                    filter.ProfileIds = orlModel.ProtocolModel.ProfileIdsString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                }
                // Unlike in ApplyExamAttemptSchemaFilter, parts are parsed with Guid.Parse, so a
                // malformed part raises FormatException instead of being skipped.
                filter.StudyFlowIds = string.IsNullOrWhiteSpace(orlModel.ProtocolModel.StudyFlowIdString) ? new List<Guid>()
                            : orlModel.ProtocolModel.StudyFlowIdString.Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();

                // The user's study flows intersect with the chosen ones, or replace them when none
                // were chosen.
                if (orlModel.ProtocolModel.StudyFlowIdsForUser != null && orlModel.ProtocolModel.StudyFlowIdsForUser.Any())
                {
                    if (filter.StudyFlowIds.Any()) filter.StudyFlowIds = orlModel.ProtocolModel.StudyFlowIdsForUser.Intersect(filter.StudyFlowIds).ToList();
                    else
                        filter.StudyFlowIds = orlModel.ProtocolModel.StudyFlowIdsForUser.ToList();
                }

                // A sort option is set only when a sort column was posted.
                if (!string.IsNullOrEmpty(orlModel.ProtocolModel.SortColumn))
                {
                    filter.SortOption = new SortOptions()
                    {
                        SortByColumn = orlModel.ProtocolModel.SortColumn,
                        SortAsc = orlModel.ProtocolModel.SortAsc
                    };
                }

                // Materials and companies are '#*#'-separated lists, and company names are
                // lowercased before splitting.
                if (!string.IsNullOrEmpty(orlModel.ProtocolModel.Material))
                    filter.Materials = orlModel.ProtocolModel.Material.Split("#*#");
                if (!string.IsNullOrEmpty(orlModel.ProtocolModel.EmployeeCompany))
                    filter.Companies = orlModel.ProtocolModel.EmployeeCompany.ToLower().Split("#*#");

                filter.FullName = orlModel.ProtocolModel.FullName;
                // The raw company string is passed as well, alongside the split list.
                filter.EmployeeCompany = orlModel.ProtocolModel.EmployeeCompany;
                filter.EmployeeNumber = orlModel.ProtocolModel.EmployeeNumber;
                filter.EmployeePlacements = orlModel.ProtocolModel.EmployeePlacement;
                filter.LastProtocolNumber = orlModel.ProtocolModel.LastProtocolNumber;
                filter.StrictProtocolNumber = orlModel.ProtocolModel.StrictProtocolNumber;
                filter.DateBegin = orlModel.ProtocolModel.DateBegin;
                filter.DateEnd = orlModel.ProtocolModel.DateEnd;
                filter.FinishDateBegin = orlModel.ProtocolModel.FinishDateBegin;
                filter.FinishDateEnd = orlModel.ProtocolModel.FinishDateEnd;
                filter.Passed = orlModel.ProtocolModel.Passed;
                filter.RangeBegin = orlModel.ProtocolModel.RangeBegin;
                filter.RangeEnd = orlModel.ProtocolModel.RangeEnd;
                filter.SnilsValue = orlModel.ProtocolModel.SnilsValue;
                filter.WithoutProtocolNumber = orlModel.ProtocolModel.WithoutProtocolNumber;
                filter.ProctoringStatusType = ProctoringStatusCastService.CastFromString(orlModel.ProtocolModel.ProctoringStatusTypes);
            }
            else
                filter.Attempts = orlModel.ProtocolModel.Attempts;
            return filter;
        }

        /// <summary>
        /// Holds the attempts and their question tasks from FetchAttemptWithAttemptQuestionTasks;
        /// AttemptQuestionTasks is an empty list when mapping was not requested.
        /// </summary>
        public class FetchAttemptWithAttemptQuestionTasksResult
        {
            public ICollection<ExamAttemptSchema> Attempts { get; set; }
            public ICollection<AttemptQuestionTaskSchema> AttemptQuestionTasks { get; set; }
        }

        /// <summary>
        /// Loads attempts through disconnected repositories on the given connection, scoped to the
        /// current node id and filtered by FormFilterForAttempts. With mapAttemptQuestionTasks set,
        /// it also loads the tasks of all those attempts and links both sides in memory.
        /// </summary>
        public static FetchAttemptWithAttemptQuestionTasksResult FetchAttemptWithAttemptQuestionTasks(OrlModel orlModel, INativeDbConnection nativeDbConnection, bool mapAttemptQuestionTasks = false)
        {
            var repoForAttempts = new DisconnectedExamAttemptSchemaRepository(nativeDbConnection, PContext.ExecutingModule.Context.NodeData.Id);
            var repoForAttemptTasks = new DisconnectedAttemptQuestionTasksRepository(nativeDbConnection);
            var filterForAttempts = FormFilterForAttempts(orlModel);

            var attempts = repoForAttempts.GetAll(filterForAttempts).ToList();
            ICollection<AttemptQuestionTaskSchema> attemptQTs = new List<AttemptQuestionTaskSchema>();

            if (mapAttemptQuestionTasks)
            {
                // ToDictionary throws if the query returns the same attempt id twice.
                var attemptsByIds = attempts.ToDictionary(e => e.Id);
                var attemptIds = attemptsByIds.Keys;

                attemptQTs = repoForAttemptTasks.GetAll(attemptIds);
                // Tasks without an attempt reference are left out of the links but remain in the
                // returned collection.
                var attemptQTsQByAttempts = attemptQTs.Where(e => e.AttemptMapped != null).GroupBy(e => e.AttemptMapped.Id).ToDictionary(e => e.Key, e => e.ToList());

                foreach (var attempt in attemptsByIds)
                {
                    if (attemptQTsQByAttempts.ContainsKey(attempt.Key))
                    {
                        // Each task's back-reference is replaced by the instance from this batch,
                        // so attempts and tasks point at the same objects.
                        attempt.Value.TasksMapped = attemptQTsQByAttempts[attempt.Key];
                        foreach (var q in attemptQTsQByAttempts[attempt.Key])
                            q.AttemptMapped = attempt.Value;
                    }
                }
            }

            return new FetchAttemptWithAttemptQuestionTasksResult
            {
                Attempts = attempts,
                AttemptQuestionTasks = attemptQTs
            };
        }

        /// <summary>
        /// The get multiple values.
        /// </summary>
        /// <param name="collectionType">
        /// The collection type.
        /// </param>
        /// <param name="idType">
        /// The id type.
        /// </param>
        /// <param name="values">
        /// The values.
        /// </param>
        /// <returns>
        /// The get multiple values.
        /// </returns>
        private IEnumerable GetMultipleValues(Type collectionType, Type idType, string[] values)
        {
            // Iterator: nothing, not even the repository, is created until the caller enumerates.
            // Each posted value is parsed on its own, and values that fail to parse are skipped.
            var repo = Repository.Of(collectionType, idType);
            foreach (var v in values)
            {
                object id;
                // For int ids a lone "0" still parses, so LoadById(0) is requested for it.
                if (TryGetIdFromValues(idType, new[] { v }, out id)) yield return repo.LoadById(id);
                id = null;
            }
        }

        /// <summary>
        /// The get single value.
        /// </summary>
        /// <param name="collectionType">
        /// The collection type.
        /// </param>
        /// <param name="idType">
        /// The id type.
        /// </param>
        /// <param name="values">
        /// The values.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The get single value.
        /// </returns>
        private bool TryGetSingleValue(Type collectionType, Type idType, string[] values, out object value)
        {
            // The repository is chosen by entity type and id type. Whatever GetById returns is
            // stored, and true only means the id parsed.
            value = null;
            object id;
            if (TryGetIdFromValues(idType, values, out id))
            {
                value = Repository.Of(collectionType, idType).GetById(id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The try get id from values.
        /// </summary>
        /// <param name="idType">
        /// The id type.
        /// </param>
        /// <param name="values">
        /// The values.
        /// </param>
        /// <param name="id">
        /// The id.
        /// </param>
        /// <returns>
        /// The try get id from values.
        /// </returns>
        /// <exception cref="NotSupportedException">
        /// </exception>
        private bool TryGetIdFromValues(Type idType, string[] values, out object id)
        {
            // Int ids use the first value other than "0", or else "0". For example ["0","12"]
            // gives 12, while ["0"] or an empty array gives 0 and true; a non-numeric choice gives
            // false.
            if (idType.Equals(typeof(int)))
            {
                var s = values.FirstOrDefault(v => v != "0") ?? "0";
                int intValue;
                var result = int.TryParse(s, out intValue);
                if (result) id = intValue; else id = null;
                return result;
            }

            if (idType.Equals(typeof(string)))
            {
                // String ids use the first value and report true only when at least one value
                // exists.
                id = values.FirstOrDefault();
                return values.Any();
            }

            if (idType.Equals(typeof(Guid)))
            {
                // Guid ids use the first value that parses; later values are ignored, and if none
                // parses the result is false.
                var guid = Guid.Empty;
                bool result = false;
                foreach (var v in values)
                {
                    if (result = Guid.TryParse(v, out guid))
                    {
                        break;
                    }
                }

                if (result) id = guid; else id = null;

                return result;
            }

            // Any other id type throws; TryGetCollectionType only admits these three.
            throw new NotSupportedException("Type " + idType + " is not supported id type");
        }

        /// <summary>
        /// The get typed list.
        /// </summary>
        /// <param name="enumerable">
        /// The enumerable.
        /// </param>
        /// <returns>
        /// The get typed list.
        /// </returns>
        private IEnumerable GetTypedList(IEnumerable enumerable)
        {
            // The list type is fixed by the first element's runtime type, so later elements must
            // be assignable to it. An empty input returns null rather than an empty list.
            IList typed = null;
            foreach (var o in enumerable)
            {
                if (typed == null)
                {
                    var listType = typeof(List<>).MakeGenericType(o.GetType());
                    typed = (IList)Activator.CreateInstance(listType);
                }

                typed.Add(o);
            }

            return typed;
        }

        /// <summary>
        /// Orders schedule records by ScheduleModel.OrderBy: "Fio" and any unknown or missing key
        /// sort by full name ascending, while "NextDate" and "NextDateDesc" sort by next date.
        /// </summary>
        private static ICollection<MonitoringFlattenedProfileResult> OrderValuesList(ICollection<MonitoringFlattenedProfileResult> value, OrlModel orlModel)
        {
            ICollection<MonitoringFlattenedProfileResult> list;
            switch (orlModel.ScheduleModel.OrderBy)
            {
                case "Fio":
                    list = value.OrderBy(i => i.EmployeeFullName).ToList();
                    break;
                case "NextDate":
                    list = value.OrderBy(i => i.NextDate).ToList();
                    break;
                case "NextDateDesc":
                    list = value.OrderByDescending(i => i.NextDate).ToList();
                    break;
                default:
                    list = value.OrderBy(e => e.EmployeeFullName).ToList();
                    break;
            }


            return list;
        }

        /// <summary>
        /// Loads schedule records for the posted ids over a new session-based connection and
        /// replaces each empty company name with the platform default.
        /// </summary>
        private static ICollection<MonitoringFlattenedProfileResult> GetMonitoringFlattenedProfileResultById(string[] ids)
        {
            var repo = new FlattenedProfileResultRepositoryWithJoinInMemory(new NativeDbConnectionBasedOnSessionManager());
            var partitions = repo.GetAllBy(new PersonalPartitionFilter { Ids = ids }).ToList();
            foreach (var e in partitions)
            {
                if (String.IsNullOrEmpty(e.CompanyName))
                    e.CompanyName = PlatformShared.DefaultCompanyName;
            }
            return partitions;
        }

        // Диапазон вывода данных таблицы
        private static LinkedList<MonitoringFlattenedProfileResult> GetAllMonitoringFlattenedProfileResult(OrlModel orlModel)
        {
            // A null model yields null rather than an empty list.
            if (orlModel == null)
                return null;

            //используем репо
            var repo = new FlattenedProfileResultRepositoryWithJoinInMemory(new NativeDbConnectionBasedOnSessionManager());

            // The model's range is 1-based and inclusive and becomes a 0-based offset and a count.
            // For example, RangeBegin 1 and RangeEnd 50 give offset 0 and limit 50. If either
            // bound is null, the limit is null.
            int? offset = orlModel.ScheduleModel.RangeBegin;
            int? limit = orlModel.ScheduleModel.RangeEnd - orlModel.ScheduleModel.RangeBegin + 1;

            // The comparison is false for null, so a missing start stays null.
            if (offset > 0)
                offset -= 1;

            var orderByParts = new List<OrderPart>();

            // With no sort column, or with ProfileName, rows sort by profile name, next date and
            // exam type in one shared direction; any other column is the single user key.
            // Afterwards ProfileId ascending is always appended as the last key, ordering rows
            // that tie on the earlier keys.
            if (string.IsNullOrWhiteSpace(orlModel.ScheduleModel.SortColumn) || (orlModel.ScheduleModel.SortColumn == "ProfileName"))
            {
                orderByParts.Add(new OrderPart { FieldName = "ProfileName", Asc = orlModel.ScheduleModel.SortAsc });
                orderByParts.Add(new OrderPart { FieldName = "NextDate", Asc = orlModel.ScheduleModel.SortAsc });
                orderByParts.Add(new OrderPart { FieldName = "ExamType", Asc = orlModel.ScheduleModel.SortAsc });
            }
            else
            {
                orderByParts.Add(new OrderPart { FieldName = orlModel.ScheduleModel.SortColumn, Asc = orlModel.ScheduleModel.SortAsc });
            }

            //филетр по профессиям для пользователья
            orderByParts.Add(new OrderPart { FieldName = "ProfileId", Asc = true });

            // Profile ids restrict the query only when the user has a non-empty list; otherwise
            // null is passed.
            int[] profIds = null;
            if (orlModel.ProfileIdsForUser != null && orlModel.ProfileIdsForUser.Any())
                profIds = orlModel.ProfileIdsForUser.ToArray();

            // Posted group ids are '_'-separated integers, combined with the user's groups through
            // FilterDataService.GetIntersectedIds.
            ICollection<int> groupIds = FilterDataService.GetIntersectedIds(orlModel.GroupIdsForUser,
                (!string.IsNullOrEmpty(orlModel.ScheduleModel.GroupIdsString)
                    ? orlModel.ScheduleModel.GroupIdsString.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
                    : new List<int>()),
                false);

            // Study flows combine the user's groups, the user's study flows and the posted
            // '#*#'-separated Guids; Guid.Parse throws on a malformed part.
            ICollection<Guid> studyFlowIds = FilterDataService.GetIntersectedIds(orlModel.GroupIdsForUser, orlModel.StudyFlowIdsForUser,
                (!string.IsNullOrEmpty(orlModel.ScheduleModel.StudyFlowIdString)
                    ? orlModel.ScheduleModel.StudyFlowIdString.Split(new[] { "#*#" }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList()
                    : new List<Guid>()),
                false);

            PartitionParams partitionParams;
            LinkedList<MonitoringFlattenedProfileResult> result;
            // Checkbox fields arrive as strings and count as true only when equal to "on".
            // Appointment ids are '_'-separated integers, or null when absent.
            partitionParams = new PartitionParams
            {
                Filter = new FlattenedProfileResultFilter
                {
                    EmployeeFullName = orlModel.ScheduleModel.FullName,
                    ProfileName = orlModel.ScheduleModel.ProfileName,
                    CompanyName = orlModel.ScheduleModel.EmployeeCompany,
                    PlacementName = orlModel.ScheduleModel.EmployeePlacement,
                    DateBegin = orlModel.ScheduleModel.DateBegin,
                    DateEnd = orlModel.ScheduleModel.DateEnd,
                    ProfileTags = orlModel.ScheduleModel.ProfileTags,
                    AppointmentIds = !string.IsNullOrEmpty(orlModel.ScheduleModel.EmployeeAppointmentIds)
                        ? orlModel.ScheduleModel.EmployeeAppointmentIds.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList()
                        : null,
                    GroupIds = groupIds,
                    ProfileIds = profIds,
                    Offset = offset,
                    FetchSize = limit,
                    StudyFlowIds = studyFlowIds,
                    DoNotInheritIndirectProfiles = orlModel.ScheduleModel.DoNotInheritIndirectProfiles == "on",
                    OnlyUnscheduledProfiles = orlModel.ScheduleModel.OnlyUnscheduledProfiles == "on",
                    OnlyEmployeesWithAllPassedProfiles = orlModel.ScheduleModel.OnlyEmployeesWithAllPassedProfiles == "on",
                    SnilsValue = orlModel.ScheduleModel.SnilsValue,
                    IsAbsent = false

                },
                OrderByParts = orderByParts.ToArray()
            };

            // Only the ProfileResult list of the repository's answer is used.
            result = repo.GetAll(partitionParams).ProfileResult;

            foreach (var e in result)
            {
                // Empty company names get the platform default, as with the records loaded by id.
                if (String.IsNullOrEmpty(e.CompanyName))
                    e.CompanyName = PlatformShared.DefaultCompanyName;
            }

            return result;
        }

        /// <summary>
        /// Выполняет интерпретацию шаблона.
        /// </summary>
        /// <param name="model">
        /// The model.
        /// </param>
        /// <param name="outputStream">
        /// The output stream.
        /// </param>
        public void Execute(OrlModel model, Stream outputStream)
        {            
            // Protocols need a commission id. When an id together with a non-empty commissioner
            // list is not already present, the commission is looked up by name in a short unit of
            // work of its own.
            if (model.ProtocolModel != null)
            {
                if (!(model.ProtocolModel.CommissionId.HasValue && model.ProtocolModel.CommissionersIds != null) || !model.ProtocolModel.CommissionersIds.Any())
                {
                    if (model.ProtocolModel.CommissionName != null)
                    {
                        using (_unitOfWork.Create())
                        {
                            // эта хрень есть только потому, что имя - единственный идентификатор комиссии
                            var filter = model.ProtocolModel.CommissionName.Trim().ToLower();
                            // Names are compared trimmed and lowercased. With several matches the
                            // first is taken, and with none the id is cleared.
                            var commisions = Repository.Of<Commission>().Where(c => c.Name.Trim().ToLower() == filter).ToList();
                            if (!commisions.Any()) model.ProtocolModel.CommissionId = null;
                            else model.ProtocolModel.CommissionId = commisions.First().Id;
                        }
                    }
                    else model.ProtocolModel.CommissionId = null;
                }
            }

            // This unit of work spans the transform or binding and the building of the context. It
            // is committed before output and disposed in finally even when writing fails.
            var uow = _unitOfWork.Create();
            try
            {
                ExecutionContext ctx;
                OrlModel transformedModel = null;
                // The transform statement names a type, which is instantiated through its
                // parameterless constructor. If that type is not an IModelTransformer, or
                // Transform returns null, the model falls back to BindModel.
                if (_transform.Value != null)
                {
                    var instance = Activator.CreateInstance(_transform.Value.Type);
                    var transformer = instance as IModelTransformer;
                    if (transformer != null) transformedModel = transformer.Transform(model);
                }

                if (transformedModel != null)
                {
                    // A transformed model skips BindModel and CreateContext: its values enter the
                    // context unconverted. Missing protocol properties are declared first so the
                    // template can refer to them.
                    model = transformedModel;
                    ctx = new ExecutionContext(_dom.CreateIsolatedDom());
                    EnssureProtocolModelVariables();
                    // Added pair by pair through the collection interface of Variables.
                    foreach (var keyValuePair in model.Values) ((ICollection<KeyValuePair<string, object>>)ctx.Variables).Add(keyValuePair);
                }
                else
                {
                    BindModel(model);
                    ctx = CreateContext(model);                    
                }

                // The commit comes after every read needed for the context and before any XML is
                // written.
                uow.Commit();

                // With CheckCharacters off, characters invalid in XML are written without a check;
                // NewLineChars is set to the character-reference text given here.
                var settings = new XmlWriterSettings { CheckCharacters = false, NewLineChars = "&#xD;&#xA;" };
                using (var writer = XmlWriter.Create(outputStream, settings))
                {
                    writer.WriteStartDocument();
                    // The mso-application instruction marks the file as an Excel spreadsheet.
                    writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                    WriteWorkbookElement(ctx, writer);
                    writer.WriteEndDocument();
                    writer.Flush();
                    // The output stream stays open, because CloseOutput keeps its default of
                    // false.
                    writer.Close();
                }
            }
            finally
            {
                if (uow != null) uow.Dispose();
            }            
        }

        private static void SetAlternativeProfNamesIfExist(IEnumerable<MonitoringFlattenedProfileResult> results, IDictionary<string, string> altNames)
        {
            if (altNames == null || results == null) return;
            foreach (var r in results)
            {
                if (r.AppointmentName == null) continue;

                var titles = r.AppointmentName.Split(',').Select(n => n.Trim()).Select(n =>
                {
                    return (altNames.ContainsKey(n) && !string.IsNullOrWhiteSpace(altNames[n])) ? altNames[n] : n;
                }).ToArray();

                r.AppointmentName = string.Join(", ", titles);
            }
        }

        private static void SetAlternativeProfNamesIfExist(IEnumerable<ProfileResultSchema> results, IDictionary<string, string> altNames)
        {
            if (altNames == null || results == null) return;
            foreach (var r in results)
            {
                if (r.Employee?.Positions == null) continue;

                var titles = r.Employee.Positions.Split(',').Select(n => n.Trim()).Select(n =>
                {
                    return (altNames.ContainsKey(n) && !string.IsNullOrWhiteSpace(altNames[n])) ? altNames[n] : n;
                }).ToArray();

                r.Employee.Positions = string.Join(", ", titles);
            }
        }

        /// <summary>
        /// The write workbook element.
        /// </summary>
        /// <param name="ctx">
        /// The ctx.
        /// </param>
        /// <param name="writer">
        /// The writer.
        /// </param>
        private static void WriteWorkbookElement(ExecutionContext ctx, XmlWriter writer)
        {
            // Only the first Workbook element of the context DOM is used.
            var workbookElem = ctx.OrlDom.Document.Descendants(XName.Get("Workbook", "urn:schemas-microsoft-com:office:spreadsheet")).FirstOrDefault();
            writer.WriteStartElement("Workbook", "urn:schemas-microsoft-com:office:spreadsheet");

            // Аттрибуты workbook-элемента
            foreach (var attr in workbookElem.Attributes())
            {
                // Attributes without a namespace get an empty prefix; the others take whatever
                // prefix the writer has in scope for their namespace.
                var prefix = attr.Name.NamespaceName == XNamespace.None ? "" : writer.LookupPrefix(attr.Name.NamespaceName);
                writer.WriteAttributeString(prefix, attr.Name.LocalName, attr.Name.NamespaceName, attr.Value);
            }

            // The sub-elements follow only after all attributes, since XmlWriter accepts no
            // attribute once content has begun.
            WriteWorkbookSubElements(workbookElem, ctx, writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// The write workbook sub elements.
        /// </summary>
        /// <param name="workbookElem">
        /// The workbook elem.
        /// </param>
        /// <param name="ctx">
        /// The ctx.
        /// </param>
        /// <param name="writer">
        /// The writer.
        /// </param>
        private static void WriteWorkbookSubElements(XElement workbookElem, ExecutionContext ctx, XmlWriter writer)
        {
            // Из workbook элемента извлекаем все под-элементы, кроме worksheet-элеменов                                    
            foreach (var elem in workbookElem.Elements().Where(x => x.Name.LocalName != "Worksheet"))
                XmlHelper.WriteRaw(elem, writer);

            // The worksheet always comes after all other workbook children, whatever its position
            // in the template, and exactly one is produced.
            WriteWorksheetElement(ctx, writer);
        }

        private static void WriteWorksheetElement(ExecutionContext ctx, XmlWriter writer)
        {
            // Only the first Worksheet element is used, so a template with several yields one
            // sheet.
            var worksheetElem = ctx.OrlDom.Document.Descendants(XName.Get("Worksheet", "urn:schemas-microsoft-com:office:spreadsheet")).FirstOrDefault();
            // Attributes take their prefix from OrlParser.NamespaceDict, keyed by namespace URI,
            // and the null namespace argument leaves the writer to resolve it from that prefix. An
            // unmapped namespace throws KeyNotFoundException.
            writer.WriteStartElement("Worksheet", "urn:schemas-microsoft-com:office:spreadsheet");

            // атрибуты worksheet-элемента
            foreach (var attr in worksheetElem.Attributes())
                writer.WriteAttributeString(
                    OrlParser.NamespaceDict[attr.Name.Namespace.NamespaceName],
                    attr.Name.LocalName,
                    null,
                    attr.Value);

            // Table, worksheet options and page breaks are written in this fixed order.
            WriteTableElement(ctx, writer);
            WriteWorksheetOptionsElement(worksheetElem, ctx, writer);
            WritePageBreaksElement(ctx, writer);

            writer.WriteEndElement();
        }

        private static void WriteTableElement(ExecutionContext ctx, XmlWriter writer)
        {
            // Attributes are handled as for the worksheet element.
            var tableElem = ctx.OrlDom.Document.Descendants(XName.Get("Table", "urn:schemas-microsoft-com:office:spreadsheet")).FirstOrDefault();
            writer.WriteStartElement("Table", "urn:schemas-microsoft-com:office:spreadsheet");

            // атрибуты table-элемента
            foreach (var attr in tableElem.Attributes())
                writer.WriteAttributeString(
                    OrlParser.NamespaceDict[attr.Name.Namespace.NamespaceName],
                    attr.Name.LocalName,
                    null,
                    attr.Value);

            // Every child element of the template's Table is copied raw; the rows then come from
            // the context's queue.
            WriteTableColumns(tableElem, ctx, writer);
            WriteTableRows(ctx, writer);

            writer.WriteEndElement();
        }

        /// <summary>
        /// The write table columns.
        /// </summary>
        /// <param name="tableElem">
        /// The table elem.
        /// </param>
        /// <param name="ctx">
        /// The ctx.
        /// </param>
        /// <param name="writer">
        /// The writer.
        /// </param>
        private static void WriteTableColumns(XElement tableElem, ExecutionContext ctx, XmlWriter writer)
        {
            foreach (var col in tableElem.Elements())
                XmlHelper.WriteRaw(col, writer);
        }

        /// <summary>
        /// The write table rows.
        /// </summary>
        /// <param name="ctx">
        /// The ctx.
        /// </param>
        /// <param name="writer">
        /// The writer.
        /// </param>
        private static void WriteTableRows(ExecutionContext ctx, XmlWriter writer)
        {
            // Drives the row queue. Plain rows are rendered with their statements against the
            // context, written and then dequeued. At a foreach row, control passes to
            // ForeachExecutionStrategy, and the loop only moves on if that strategy removes rows
            // from the queue itself.
            while (ctx.Rows.Any())
            {
                var next = ctx.Rows.Peek();
                if (!next.IsForeachRow)
                {
                    XmlHelper.WriteRaw(next.ApplyStatements(ctx), writer);
                    ctx.Rows.Dequeue();
                }
                else
                {
                    var foreachStrategy = new ForeachExecutionStrategy(ctx);
                    foreachStrategy.Execute(writer);
                }
            }
        }

        private static void WriteWorksheetOptionsElement(XElement worksheetElem, ExecutionContext ctx, XmlWriter writer)
        {
            // The first WorksheetOptions child of the template worksheet is copied raw.
            var wsOptionsElem = worksheetElem.Elements().Where(x => x.Name.LocalName == "WorksheetOptions").FirstOrDefault();
            XmlHelper.WriteRaw(wsOptionsElem, writer);
        }

        private static void WritePageBreaksElement(ExecutionContext ctx, XmlWriter writer)
        {
            // The page-breaks element is built only after all rows have been written.
            XmlHelper.WriteRaw(ctx.BuildPageBreaksElement(), writer);
        }

        #endregion
    }
}
