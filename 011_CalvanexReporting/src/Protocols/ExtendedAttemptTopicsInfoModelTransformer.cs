/*
 * Builds a new report model from an incoming one by copying its values and then adding protocol
 * header fields, the commission and its commissioners, and a list of enriched attempts.
 * Dependencies.CourseFacadeRepository must be set before the call. Attempts of the simple and
 * final types are fetched with their question tasks over one native connection and joined by id to
 * previous-attempt data. For each attempt that has a test file name, topics come from the loaded
 * course or, failing that, from the answered questions. Each topic gets correct-of-total and
 * error-count messages, and the fixed default topic is appended when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calvanex.Domain.Exam;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate;
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;
using Calvanex.Reporting.Orl;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Reporting.Protocols
{
    public class ExtendedAttemptTopicsInfoModelTransformer : IModelTransformer
    {
        private const string _defaultTopicName = "Специальные вопросы";
        private const string _emptyTopicResultString = "Проверка не проводилась";
        /// <summary>
        /// Captures the text inside the last pair of parentheses at the very end of a string; the
        /// captured text may not itself contain parentheses, so "Course (III)" yields "III".
        /// </summary>
        private const string _lastBracketsContentRegex = @"\(([^\(\)]+)\)$";
        
        public OrlModel Transform(OrlModel orlModel)
        {
            // Checked before any database work, so a missing dependency fails fast instead of
            // partway through building the model.
            if (Dependencies.CourseFacadeRepository == null)
                throw new InvalidOperationException("TransformersDependencies.CourseRepository isn't set");
            var courseRepository = Dependencies.CourseFacadeRepository;
            // The incoming values are copied first, so the keys set below overwrite any entries
            // with the same names.
            var newOrlModel = new OrlModel();
            foreach (var value in orlModel.Values)
            {
                newOrlModel.Values.Add(value);
            }

            var protocolModel = orlModel.ProtocolModel;
            // A missing commission id becomes the type's default value, and the commissioner
            // fallback below filters by that value.
            var commisionId = protocolModel.CommissionId ?? default;
            // One connection is shared by the previous-attempt repository and the attempt fetch.
            var connection = new NativeDbConnectionBasedOnSessionManager();
            var commissionRepository = Repository.Of<Commission>();
            var commissionerRepository = Repository.Of<Commissioner>();
            var previousAttemptsRepository = new DisconnectedPreviousAttempDataRepository(connection);
            
            newOrlModel.Values["Number"] = protocolModel.Number;
            newOrlModel.Values["Date"] = protocolModel.Date;
            newOrlModel.Values["Company"] = protocolModel.Company;
            newOrlModel.Values["CompanyInn"] = protocolModel.CompanyInn;
            
            newOrlModel.Values["CommissionId"] = commisionId;
            newOrlModel.Values["Commission"] = commissionRepository.GetById(protocolModel.CommissionId);
            // Commissioner ids listed explicitly on the protocol take priority; otherwise every
            // commissioner of the protocol's commission is used. Both branches load all
            // commissioners and filter them in memory.
            if (protocolModel.CommissionersIds != null && protocolModel.CommissionersIds.Any())
            {
                newOrlModel.Values["Commissioners"] = commissionerRepository.GetAll()
                    .Where(c => protocolModel.CommissionersIds.Contains(c.Id)).ToList();
            }
            else
            {
                newOrlModel.Values["Commissioners"] = commissionerRepository.GetAll()
                    .Where(c => c.Commission.Id == commisionId).ToList();
            }

            // This writes into the incoming model's protocol and must happen before the fetch
            // below, which reads it; the two types are joined with '#'.
            orlModel.ProtocolModel.AttemptTypes = $"{AttemptType.Simple}#{AttemptType.Final}";
            
            var result =
                OrlInterpreter.FetchAttemptWithAttemptQuestionTasks(orlModel, connection, true);
            
            // Previous-attempt rows are keyed by ActualId, and the code below looks them up by
            // each attempt's Id.
            var previousAttemptsDictionary =
                previousAttemptsRepository.GetAll(result.Attempts.Select(a => a.Id).ToList()).ToDictionary(k => k.ActualId, v => v);
            
            // Attempts with no test file name are dropped, because the course is loaded by that
            // file name.
            var attempts = result.Attempts.Where(x => !string.IsNullOrEmpty(x.TestMapped.FileName))
                .Select(e =>
                {
                    var tasks = result.AttemptQuestionTasks.Where(a => a.AttemptMapped.Id == e.Id);
                    // Tasks are grouped by topic entity and then keyed by topic name, which is how
                    // the topic list below finds them.
                    var quesionByTopicNameDictionary = tasks
                        .GroupBy(a => a.QuestionMapped.TopicMapped).ToDictionary(g => g.Key.Name,
                            g => g.Select(a => a));
                    var course = courseRepository.Load(e.TestMapped.FileName);
                    // When no course loads, the topics are the distinct topics of the answered
                    // questions, in the order they first appear.
                    var topicNames = course?.Topics.Select(a => a.Name)
                                     ?? tasks.Select(a => a.QuestionMapped.TopicMapped).Distinct()
                                         .Select(a => a.Name);
                    var topicResultsInfo = topicNames.Select(t =>
                    {
                        // A topic with no answered questions gets an empty list, so both of its
                        // messages become the not-checked constant.
                        var questions = quesionByTopicNameDictionary.ContainsKey(t)
                            ? quesionByTopicNameDictionary[t]
                            : new List<AttemptQuestionTaskSchema>();

                        // With 5 questions and 4 correct, this gives "4 из 5" and "Ошибок:1".
                        var topicResult = new TopicResultInfo
                        {
                            TopicName = t,
                            CountCorrectAnswerMessage = questions.Any()
                                ? $"{questions.Where(q => q.IsCorrect).Count().ToString()} из {questions.Count().ToString()}"
                                : _emptyTopicResultString,
                            CountErrorAnswerMessage = questions.Any()
                                ? $"Ошибок:{questions.Where(q => !q.IsCorrect).Count().ToString()}"
                                : _emptyTopicResultString
                        };

                        return topicResult;
                    });

                    // The topic query is deferred, so it is enumerated here and again at ToList,
                    // which builds new objects. Names are trimmed only for this check.
                    if (!topicResultsInfo.Any(t => t.TopicName.Trim() == _defaultTopicName))
                    {
                        var specialQuestionTopic = new TopicResultInfo
                            {TopicName = _defaultTopicName, CountCorrectAnswerMessage = _emptyTopicResultString, CountErrorAnswerMessage = _emptyTopicResultString};
                        // The default topic, with both messages set to the not-checked constant,
                        // is placed after all other topics.
                        topicResultsInfo = topicResultsInfo.Concat(new List<TopicResultInfo> {specialQuestionTopic});
                    }
                    
                    // Grade maps this attempt's wrong-answer count through GetGradeText. The
                    // previous date is written as dd.MM.yyyy, or left empty when there is none.
                    // The previous result joins the previous grade with the text from
                    // GetElectricalSafetyGroup, or is left empty when there is no previous error
                    // count.
                    var extendedAttempt = new ExtendedAttemptTopicsInfo
                    {
                        Id = e.Id,
                        ResponsiblePersoneMapped = e.ResponsiblePersoneMapped,
                        KnowledgeControlReason = e.KnowledgeControlReason,
                        ExamAreas = e.ExamAreas,
                        TicketMapped = e.TicketMapped,
                        IsPassed = e.IsPassed,
                        SiteMapped = e.SiteMapped,
                        GroupMapped = e.GroupMapped,
                        TestMapped = e.TestMapped,
                        EmployeeMapped = e.EmployeeMapped,
                        ConcreteEmployeeId = e.ConcreteEmployeeId,
                        TasksCount = e.TasksCount,
                        IsDeleted = e.IsDeleted,
                        AttemptTypeMapped = e.AttemptTypeMapped,
                        IsFinished = e.IsFinished,
                        StartTime = e.StartTime,
                        FinishTime = e.FinishTime,
                        MistakesCount = e.MistakesCount,
                        LastProtocolNumber = e.LastProtocolNumber,
                        Settings = e.Settings,
                        PreviousProtocolDate = 
                            previousAttemptsDictionary[e.Id].PreviousFinishTime == null ? String.Empty : previousAttemptsDictionary[e.Id].PreviousFinishTime.Value.ToString("dd.MM.yyyy"),
                        RightAnsewrsPercent = e.RightAnswersPercent,
                        Grade = GetGradeText(result.AttemptQuestionTasks.Where(a => a.AttemptMapped.Id == e.Id).Count(q => !q.IsCorrect)),
                        PreviousResultInfo = previousAttemptsDictionary[e.Id].PreviousErrorCount == null 
                            ? String.Empty 
                            : $"{GetGradeText(previousAttemptsDictionary[e.Id].PreviousErrorCount.Value)}., {GetElectricalSafetyGroup(e.TestMapped.Name)}",
                        ElectricalSafetyGroup = GetElectricalSafetyGroup(e.TestMapped.Name),
                        TopicsInfo = topicResultsInfo.ToList(),
                        
                        KnowledgeControlReasonAlternateName = e.KnowledgeControlReasonAlternateName
                    };

                    return extendedAttempt;
                }).ToList();

            // The enriched attempts are stored under "Attempts" in the new model; the incoming
            // model keeps its own values.
            newOrlModel.Values["Attempts"] = attempts;
            return newOrlModel;
        }

        /// <summary>
        /// One report row per topic; both messages hold either counts or the not-checked constant.
        /// </summary>
        public class TopicResultInfo
        {
            public string TopicName { get; set; }
            public string CountCorrectAnswerMessage { get; set; }
            public string CountErrorAnswerMessage { get; set; }
        }

        /// <summary>
        /// A flat copy of an attempt's fields plus report-only text fields derived in Transform.
        /// </summary>
        public class ExtendedAttemptTopicsInfo
        {
            public Guid Id { get; set; }
            public CachedExamResponsibleSchema ResponsiblePersoneMapped { get; set; }
            public KnowledgeControlReason KnowledgeControlReason { get; set; }
            public string ExamAreas { get; set; }
            public CachedTicketSchema TicketMapped { get; set; }
            public bool IsPassed { get; set; }
            public SiteSchema SiteMapped { get; set; }
            public CachedGroupSchema GroupMapped { get; set; }
            public CachedCourseSchema TestMapped { get; set; }
            public AttemptQuestionTaskSchema[] TasksMapped { get; set; }
            public CachedEmployeeSchema EmployeeMapped { get; set; }
            public Guid ConcreteEmployeeId { get; set; }
            public int TasksCount { get; set; }
            public bool IsDeleted { get; set; }
            public AttemptType AttemptTypeMapped { get; set; }
            public bool IsFinished { get; set; }
            public DateTime StartTime { get; set; }
            public DateTime? FinishTime { get; set; }
            public int? MistakesCount { get; set; }
            public string LastProtocolNumber { get; set; }
            public AttemptSettings Settings { get; set; }
            public float? RightAnsewrsPercent { get; set; }
            public string PreviousProtocolDate { get; set; }
            public string Grade { get; set; }
            public string PreviousResultInfo { get; set; }
            public string ElectricalSafetyGroup { get; set; }
            public List<TopicResultInfo> TopicsInfo { get; set; }
            public string KnowledgeControlReasonAlternateName { get; set; }
        }

        /// <summary>
        /// Maps an error count to a grade: 0, 1, and 2 or 3 each have their own text, and every
        /// other value, including 4 or more and negatives, gets the last one.
        /// </summary>
        private string GetGradeText(int errorCount)
        {
            switch (errorCount)
            {
                case 0:
                    return "отл";
                case 1:
                    return "хор";
                case 2:
                case 3:
                    return "удовл";
                default:
                    return "неуд";
            }
        }

        /// <summary>
        /// Returns the text inside the trailing parentheses, so "Name (IV)" gives "IV". A name
        /// without trailing parentheses, such as "Name", is returned whole.
        /// </summary>
        private string GetElectricalSafetyGroup(string courseName)
        {
            var regex = new Regex(_lastBracketsContentRegex);
            var match = regex.Match(courseName);
            return match != null && match.Success ? match.Groups[1].Value : courseName;
        }
    }
}
