/*
 * Loads attempt question tasks for a set of attempt ids by running one PostgreSQL query per batch
 * of up to 300 ids. The query joins each task to its cached question, topic and course. Each row
 * comes back as a single delimited string, which is split into fields by position and parsed into
 * schema objects. Within a batch, attempts, questions, topics and courses seen before are reused
 * from dictionaries, so tasks that share a question point to one instance. Results of all batches
 * are appended to one list and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// A read-only repository whose parameter is the collection of attempt ids to load tasks for.
    /// </summary>
    public class DisconnectedAttemptQuestionTasksRepository
        : BaseDisconnectedEntityRepository<AttemptQuestionTaskSchema>
            , IReadOnlyDisconnectedEntityRepositoryWithParams<AttemptQuestionTaskSchema, ICollection<Guid>>
    {
        public DisconnectedAttemptQuestionTasksRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "AttemptQuestionTasks") { }

        /// <summary>
        /// An empty id collection yields zero batches, so no query runs and an empty list is
        /// returned.
        /// </summary>
        public ICollection<AttemptQuestionTaskSchema> GetAll(ICollection<Guid> attemptIds)
        {
            // This is the batch size: 650 ids give Math.Ceiling(650 / 300.0) = 3 queries covering
            // 300, 300 and 50 ids, via Skip(300 * i).Take(300).
            const int portion = 300;
            var result = new List<AttemptQuestionTaskSchema>();
            for (var i = 0; i < Math.Ceiling((double)attemptIds.Count / portion); i++)
            {
                // Joined columns are cast to text and wrapped in COALESCE with the sentinel
                // 'empty', because PostgreSQL's || yields NULL if any operand is NULL. The pieces
                // are joined with '#*#' into one Value column of 27 fields: 0-7 task, 8-12
                // question, 13-17 topic and 18-26 course. LEFT JOINs keep tasks whose question,
                // topic or course is missing, and those columns then arrive as 'empty'.
                var queryAll = $@"SELECT (
aqt.Id || '#*#' || 
aqt.IsCorrect || '#*#' || 
aqt.IsAnswered || '#*#' || 
aqt.""order"" || '#*#' || 
COALESCE(aqt.AnswerTimestamp::text, 'empty') || '#*#' || 
COALESCE(aqt.AnswerText::text, 'empty') || '#*#' || 
COALESCE(aqt.GivenAnswerNumbersMapped::text, 'empty') || '#*#' || 
COALESCE(aqt.AttemptId::text, 'empty') || '#*#' || 

COALESCE(cq.Id::text, 'empty') || '#*#' || 
COALESCE(cq.UniqueId::text, 'empty') || '#*#' || 
COALESCE(cq.AnswerType::text, 'empty') || '#*#' || 
COALESCE(cq.Text::text, 'empty') || '#*#' || 
COALESCE(cq.QuestionMainImg::text, 'empty') || '#*#' || 

COALESCE(ct.Id::text, 'empty') || '#*#' || 
COALESCE(ct.UniqueId::text, 'empty') || '#*#' || 
COALESCE(ct.Name::text, 'empty') || '#*#' || 
COALESCE(ct.ScormsCount::text, 'empty') || '#*#' || 
COALESCE(ct.DocumentsCount::text, 'empty') || '#*#' || 

COALESCE(cc.Id::text, 'empty') || '#*#' || 
COALESCE(cc.Code::text, 'empty') || '#*#' || 
COALESCE(cc.FileName::text, 'empty') || '#*#' || 
COALESCE(cc.Name::text, 'empty') || '#*#' || 
COALESCE(cc.UniqueId::text, 'empty') || '#*#' || 
COALESCE(cc.Version::text, 'empty') || '#*#' || 
COALESCE(cc.Checksum::text, 'empty') || '#*#' || 
COALESCE(cc.IsCommercial::text, 'empty') || '#*#' || 
COALESCE(cc.MaxErrors::text, 'empty')
) AS Value 
FROM {_table} aqt
LEFT JOIN CachedQuestions cq ON aqt.QuestionId = cq.Id
LEFT JOIN CachedTopics ct ON cq.TopicId = ct.Id
LEFT JOIN CachedCourses cc ON ct.CourseId = cc.Id
{(attemptIds.Count > 0 ? $"WHERE AttemptId IN ('{string.Join("', '", attemptIds.Skip(portion * i).Take(portion))}')" : string.Empty)};";

            // These identity maps are rebuilt for each batch, so objects are shared only among
            // rows of the same batch; a task in a later batch gets its own attempt, question,
            // topic and course instances.
            var attemptsMappedById = new Dictionary<Guid, ExamAttemptSchema>();
            var questionsMappedById = new Dictionary<int, CachedQuestionSchema>();
            var topicsMappedById = new Dictionary<int, CachedTopicSchema>();
            var coursesMappedById = new Dictionary<int, CachedCourseSchema>();

            result.AddRange(_nativeDbConnection
                .GetList(queryAll)
                .Select(entityStr =>
                {
                    var entity = SplitEntityOnProperties(entityStr);
                    // A missing joined id arrives as 'empty' and becomes 0, or Guid.Empty for the
                    // attempt, which the checks below treat as no related row.
                    var courseId = entity[18] != "empty" ? int.Parse(entity[18]) : 0;
                    var topicId = entity[13] != "empty" ? int.Parse(entity[13]) : 0;
                    var questionId = entity[8] != "empty" ? int.Parse(entity[8]) : 0;

                    var attemptId = entity[7] != "empty" ? Guid.Parse(entity[7]) : Guid.Empty;
                    var courseSchema = (CachedCourseSchema)null;
                    var topicSchema = (CachedTopicSchema)null;
                    var questionSchema = (CachedQuestionSchema)null;

                    // The attempt stub carries only its Id; the first row for an attempt creates
                    // it and later rows reuse it.
                    var attemptSchema = attemptId == Guid.Empty 
                        ? null 
                        : !attemptsMappedById.ContainsKey(attemptId) 
                            ? attemptsMappedById[attemptId] = new ExamAttemptSchema { Id = Guid.Parse(entity[7]) }
                            : attemptsMappedById[attemptId];

                    if (questionId != 0)
                    {
                        // A cached question already holds its topic and course, so topic and
                        // course are parsed only while a new question is being created.
                        if (questionsMappedById.ContainsKey(questionId))
                        {
                            questionSchema = questionsMappedById[questionId];
                        }
                        else
                        {
                            if (topicId != 0)
                            {
                                // A cached topic likewise already references its course, so course
                                // fields are parsed only for a topic seen for the first time.
                                if (topicsMappedById.ContainsKey(topicId))
                                {
                                    topicSchema = topicsMappedById[topicId];
                                }
                                else
                                {
                                    if (courseId != 0)
                                    {
                                        if (coursesMappedById.ContainsKey(courseId))
                                        {
                                            courseSchema = coursesMappedById[courseId];
                                        }
                                        else
                                        {
                                            // When a course id is present, its other columns must
                                            // be too: apart from Code they skip the 'empty' check,
                                            // and int.Parse or Guid.Parse would throw on the
                                            // sentinel. IsCommercial matches PostgreSQL's boolean
                                            // text 'true'.
                                            courseSchema = coursesMappedById[courseId] = new CachedCourseSchema
                                            {
                                                Id = courseId,
                                                Code = entity[19] != "empty" ? entity[19] : null,
                                                FileName = entity[20],
                                                Name = entity[21],
                                                UniqueId = Guid.Parse(entity[22]),
                                                Version = int.Parse(entity[23]),
                                                Checksum = entity[24],
                                                IsCommercial = entity[25] == "true",
                                                MaxErrors = int.Parse(entity[26])
                                            };
                                        }
                                    }

                                    // courseSchema is still null when the topic has no course,
                                    // which leaves CourseMapped null.
                                    topicSchema = topicsMappedById[topicId] = new CachedTopicSchema
                                    {
                                        Id = int.Parse(entity[13]),
                                        UniqueId = entity[14] != "empty" ? Guid.Parse(entity[14]) : Guid.Empty,
                                        Name = entity[15] != "empty" ? entity[15] : null,
                                        ScormsCount = entity[16] != "empty" ? int.Parse(entity[16]) : 0,
                                        DocumentsCount = entity[17] != "empty" ? int.Parse(entity[17]) : 0,
                                        CourseMapped = courseSchema
                                    };
                                }
                            }

                            // topicSchema is null here when the question has no topic. AnswerType
                            // is parsed from the column text by Enum.Parse and falls back to the
                            // enum's zero value when missing.
                            questionSchema = questionsMappedById[questionId] = new CachedQuestionSchema
                            {
                                Id = int.Parse(entity[8]),
                                UniqueId = entity[9] != "empty" ? Guid.Parse(entity[9]) : Guid.Empty,
                                AnswerType = entity[10] != "empty" 
                                    ? (Common.Questions.CourseAnswerType)Enum.Parse(typeof(Common.Questions.CourseAnswerType), entity[10]) 
                                    : default(Common.Questions.CourseAnswerType),
                                Text = entity[11] != "empty" ? entity[11] : null,
                                QuestionMainImg = entity[12] != "empty" ? entity[12] : null,
                                TopicMapped = topicSchema
                            };
                        }
                    }

                    // Task columns 0-3 are parsed directly. A missing AnswerTimestamp becomes
                    // default(DateTime), and missing text fields become null.
                    return new AttemptQuestionTaskSchema
                    {
                        Id = int.Parse(entity[0]),
                        IsCorrect = entity[1] == "true",
                        IsAnswered = entity[2] == "true",
                        Order = int.Parse(entity[3]),
                        AnswerTimestamp = entity[4] != "empty" ? DateTime.Parse(entity[4]) : default(DateTime),
                        AnswerText = entity[5] != "empty" ? entity[5] : null,
                        GivenAnswerNumbersMapped = entity[6] != "empty" ? entity[6] : null,
                        AttemptMapped = attemptSchema,
                        QuestionMapped = questionSchema,
                    };
                }));
            }

            // Batches are appended in order, but the query has no ORDER BY, so row order within a
            // batch is whatever the database returns.
            return result;
        }
    }
}
