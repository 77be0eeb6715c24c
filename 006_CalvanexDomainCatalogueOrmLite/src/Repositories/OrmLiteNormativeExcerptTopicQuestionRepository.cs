/*
 * Serves the questions linked to one excerpt topic, fixed at construction, within the current
 * node. Link rows come from SQL, while question content comes from normative material files. Every
 * read joins a link to its topic, excerpt and material, and filters by node id and topic id. For
 * each row, the material is loaded by FileName, the question is resolved by QuestionId, and the
 * result is wrapped into a lazy entity by MapQuestion. Deletes use the same node and topic filter.
 * Copies insert link rows into another topic, skipping question ids already used anywhere in that
 * topic's excerpt. Add and Update are unsupported.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ServiceStack.OrmLite;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using Calvanex.Domain.Common;
using Calvanex.Core;
using JALNOTIX.Core;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteNormativeExcerptTopicQuestionRepository :
        INormativeExcerptTopicQuestionRepository
    {
        /// <summary>
        /// Shared FROM/WHERE text used by GetDeleteSql, so a delete reaches only links that join
        /// through this node's excerpt and this topic.
        /// </summary>
        private const string GetQuestionsFromAndWhereParts =
                                 @"FROM NormativeExcerptTopicQuestions q " +
                                 "INNER JOIN NormativeExcerptTopics t ON t.Id = q.NormativeExcerptTopicId " +
                                 "INNER JOIN NormativeExcerpts e ON e.Id = t.ExcerptId " +
                                 "INNER JOIN Materials m ON m.Id = q.ConcreteNormativeId " +
                                 "WHERE e.NodeId = @nodeId AND t.Id = @topicId";

        /// <summary>
        /// {0} is the offset and {1} the limit, filled in by string.Format in BuildPagingQuery.
        /// ORDER BY q.Id keeps the rows on successive pages from overlapping.
        /// </summary>
        private const string GetPageDataQuery = @"SELECT q.Id, m.FileName, q.QuestionId, m.Id AS MaterialId " +
                                                "FROM NormativeExcerptTopicQuestions q " +
                                                "INNER JOIN NormativeExcerptTopics t ON t.Id = q.NormativeExcerptTopicId " +
                                                "INNER JOIN NormativeExcerpts e ON e.Id = t.ExcerptId " +
                                                "INNER JOIN Materials m ON m.Id = q.ConcreteNormativeId " +
                                                "WHERE e.NodeId = @nodeId AND t.Id = @topicId " +
                                                "ORDER BY q.Id LIMIT {1} OFFSET {0};";

        /// <summary>
        /// Uses the same joins and filter as the page query, so TotalCount counts exactly the rows
        /// that pages are drawn from.
        /// </summary>
        private const string GetTotalQuestionsCountQuery = @"SELECT COUNT(DISTINCT q.Id) " +
                                                           "FROM NormativeExcerptTopicQuestions q " +
                                                           "INNER JOIN NormativeExcerptTopics t ON t.Id = q.NormativeExcerptTopicId " +
                                                           "INNER JOIN NormativeExcerpts e ON e.Id = t.ExcerptId " +
                                                           "INNER JOIN Materials m ON m.Id = q.ConcreteNormativeId " +
                                                           "WHERE e.NodeId = @nodeId AND t.Id = @topicId;";

        /// <summary>
        /// Returns TopicId rather than q.Id, so GetById uses the requested id as the entity Id.
        /// </summary>
        private const string GetSingleQuestion = "SELECT m.FileName, q.QuestionId, t.Id AS TopicId, m.Id AS MaterialId " +
                                                 "FROM NormativeExcerptTopicQuestions q " +
                                                 "INNER JOIN NormativeExcerptTopics t ON t.Id = q.NormativeExcerptTopicId " +
                                                 "INNER JOIN NormativeExcerpts e ON e.Id = t.ExcerptId " +
                                                 "INNER JOIN Materials m ON m.Id = q.ConcreteNormativeId " +
                                                 "WHERE e.NodeId = @nodeId AND t.Id = @topicId AND q.Id = @questionId";

        /// <summary>
        /// Same rows as the paged query but without ORDER BY, so GetAll's order is whatever the
        /// database returns.
        /// </summary>
        private const string GetAllQuestions = "SELECT q.Id, m.FileName, q.QuestionId, m.Id AS MaterialId " +
                                               "FROM NormativeExcerptTopicQuestions q " +
                                               "INNER JOIN NormativeExcerptTopics t ON t.Id = q.NormativeExcerptTopicId " +
                                               "INNER JOIN NormativeExcerpts e ON e.Id = t.ExcerptId " +
                                               "INNER JOIN Materials m ON m.Id = q.ConcreteNormativeId " +
                                               "WHERE e.NodeId = @nodeId AND t.Id = @topicId";

        /// <summary>
        /// Pairs a question loaded from a material file with the Materials table id of that file,
        /// because MapQuestion needs both.
        /// </summary>
        protected class NormativeQuestionWrapperWithMaterialId
        {
            public int MaterialId { get; set; }
            public NormativeQuestion NormativeQuestion { get; set; }
        }

        private readonly IDbConnectionFactory _connectionFactory;
        private readonly INormativeExcerptTopicRepository _topicRepository;
        private readonly global::Calvanex.Core.IMaterialRepository<INormativeFacade> _materialRepository;
        private readonly NodeData _nodeData;
        /// <summary>
        /// Every query and delete is scoped to this topic, so one instance serves exactly one
        /// topic.
        /// </summary>
        private readonly int _topicId;

        public OrmLiteNormativeExcerptTopicQuestionRepository(
            int topicId,
            NodeData nodeData,
            IDbConnectionFactory connectionFactory,
            INormativeExcerptTopicRepository topicRepository,
            global::Calvanex.Core.IMaterialRepository<INormativeFacade> materialRepository)
        {
            if (nodeData == null)
            {
                throw new ArgumentNullException(nameof(nodeData));
            }
            if (connectionFactory == null)
            {
                throw new ArgumentNullException(nameof(connectionFactory));
            }
            if (topicRepository == null)
            {
                throw new ArgumentNullException(nameof(topicRepository));
            }
            if (materialRepository == null)
            {
                throw new ArgumentNullException(nameof(materialRepository));
            }

            _topicId = topicId;
            _nodeData = nodeData;
            _connectionFactory = connectionFactory;
            _materialRepository = materialRepository;
            _topicRepository = topicRepository;
        }

        /// <summary>
        /// Both statements share one connection. ToList is required because GetPageInternal is a
        /// lazy iterator: without it, enumeration would start after the connection is disposed.
        /// </summary>
        public EntitiesPage<NormativeExcerptQuestion> GetPage(int pageSize, int pageNumber)
        {
            var result = new EntitiesPage<NormativeExcerptQuestion>();

            using (var db = _connectionFactory.OpenDbConnection())
            {
                result.TotalCount = db.QueryScalar<int>(GetTotalQuestionsCountQuery, new { topicId = _topicId,
                                                                                           nodeId = _nodeData.Id });
                result.Entities = GetPageInternal(db, _topicId, pageSize, pageNumber).ToList();
            }

            return result;
        }

        /// <summary>
        /// Issues one DELETE per id inside one transaction, so either all are committed or none
        /// are. Ids that do not belong to this topic and node match nothing and are skipped
        /// silently.
        /// </summary>
        public void DeleteManyById(params int[] ids)
        {
            using (var db = _connectionFactory.OpenDbConnection())
            {
                using (var transaction = db.OpenTransaction())
                {
                    foreach (var itemId in ids)
                    {
                        db.SqlScalar<object>(GetDeleteSql(), 
                                             new { questionId = itemId, 
                                                   topicId = _topicId,
                                                   nodeId = _nodeData.Id });
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Ids are ints formatted straight into the SQL text. Example: ids {3, 8} give
        /// "NormativeExcerptTopicQuestions.Id IN (3,8)".
        /// </summary>
        public int CopyManyById(int targetTopicId, params int[] ids)
        {
            var questionsSqlCondition = $"NormativeExcerptTopicQuestions.Id IN ({string.Join(",", ids)})";
            return CopyMany(targetTopicId, questionsSqlCondition);
        }
        /// <summary>
        /// A null or empty ids array copies every question of sourceTopicId. Otherwise each GUID is
        /// quoted and compared against QuestionId.
        /// </summary>
        public int CopyManyByGuid(int targetTopicId, int sourceTopicId, params Guid[] ids)
        {
            var questionsSqlCondition = $"NormativeExcerptTopicQuestions.NormativeExcerptTopicId = {sourceTopicId}";
            if (ids != null && ids.Any())
            {
                questionsSqlCondition += $" AND NormativeExcerptTopicQuestions.QuestionId IN ( {string.Join(",", ids.Select(x => $"'{x}'"))} )";
            }
            return CopyMany(targetTopicId, questionsSqlCondition);
        }

        /// <summary>
        /// A single statement with no transaction, limited by the same node and topic filter as
        /// DeleteManyById.
        /// </summary>
        public void DeleteById(int id)
        {
            using (var db = _connectionFactory.OpenDbConnection())
            {
                db.SqlScalar<object>(GetDeleteSql(), 
                                     new { questionId = id, 
                                           topicId = _topicId,
                                           nodeId = _nodeData.Id });
            }
        }

        /// <summary>
        /// In this repository, links are created only by the copy methods, so entity-level updates
        /// and adds throw.
        /// </summary>
        public void Update(NormativeExcerptQuestion entity)
        {
            throw new NotSupportedException();
        }

        public int Add(NormativeExcerptQuestion entity)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns null when the link is not visible through this topic and node. Number is always
        /// 1 here. A material file that fails to load raises InvalidOperationException from
        /// GetNormativeQuestion.
        /// </summary>
        public NormativeExcerptQuestion GetById(int id)
        {
            using (var db = _connectionFactory.OpenDbConnection())
            {
                var dto = db.Query<GetAllNormativeExcerptTopicQuestionsDto>(GetSingleQuestion, new
                                                                                               {
                                                                                                   questionId = id,
                                                                                                   topicId = _topicId,
                                                                                                   nodeId = _nodeData.Id
                                                                                               }).FirstOrDefault();

                if (dto == null)
                {
                    return null;
                }

                var normative = GetNormativeQuestion(dto);
                return MapQuestion(normative, id, 1);
            }
        }

        /// <summary>
        /// An iterator, so the connection stays open until enumeration completes or the enumerator
        /// is disposed. Each row loads its material file, and every question is numbered 1.
        /// </summary>
        public IEnumerable<NormativeExcerptQuestion> GetAll()
        {
            using (var db = _connectionFactory.OpenDbConnection())
            {
                var dto = db.Query<GetAllNormativeExcerptTopicQuestionsDto>(GetAllQuestions, new { topicId = _topicId, nodeId = _nodeData.Id });

                foreach (var item in dto)
                {
                    var normative = GetNormativeQuestion(item);
                    yield return MapQuestion(normative, item.Id, 1);
                }
            }
        }

        /// <summary>
        /// pageNumber is 1-based. Example: pageSize 20 and pageNumber 3 give offset 40, so the
        /// query ends with "LIMIT 20 OFFSET 40". Being virtual, a derived class can return
        /// different paging SQL.
        /// </summary>
        protected virtual string BuildPagingQuery(int pageSize, int pageNumber)
        {
            var offset = (pageNumber - 1) * pageSize;
            return string.Format(GetPageDataQuery, offset, pageSize);
        }

        /// <summary>
        /// AnswerType is converted between the two enum types by numeric value. AllowMultiple is
        /// true only for Multiple. The cast to UniqueObject throws if the loaded question is not
        /// one. The answers are copied into new pseudo Answer objects, so later edits do not touch
        /// the loaded material.
        /// </summary>
        protected virtual NormativeExcerptQuestion MapQuestion(
            NormativeQuestionWrapperWithMaterialId normativeQuestionWrapper,
            int databaseId,
            int number)
        {
            return new LazyNormativeExcerptQuestion(_topicRepository, _topicId)
                   {
                       Id = databaseId,
                       AnswerType = (Calvanex.Domain.Common.Questions.CourseAnswerType)normativeQuestionWrapper.NormativeQuestion.AnswerType,
                       AllowMultiple = normativeQuestionWrapper.NormativeQuestion.AnswerType ==
                                       Calvanex.Courses.CourseAnswerType.Multiple,
                       Answers = normativeQuestionWrapper.NormativeQuestion.Answers.Select(a =>
                                 new Entities.Pseudo.Answer
                                 {
                                     Id = a.Id,
                                     IsCorrect = a.IsCorrect,
                                     Text = a.Text
                                 }).OfType<Calvanex.Domain.Common.Content.IAnswer>().ToArray(),
                       Help = normativeQuestionWrapper.NormativeQuestion.Help,
                       Number = number,
                       Text = normativeQuestionWrapper.NormativeQuestion.Text,
                       UniqueId = ((UniqueObject)normativeQuestionWrapper.NormativeQuestion).Id,
                       MaterialId = normativeQuestionWrapper.MaterialId
                   };
        }

        /// <summary>
        /// Loads the whole material for each row, so a page of N rows triggers N Load calls. A null
        /// facade aborts the whole read with InvalidOperationException.
        /// </summary>
        private NormativeQuestionWrapperWithMaterialId GetNormativeQuestion(GetAllNormativeExcerptTopicQuestionsDto dto)
        {
            var normativeExcerptFacade = _materialRepository.Load(dto.FileName);

            if (normativeExcerptFacade == null)
            {
                throw new InvalidOperationException("Failed to load normative");
            }

            var normative = normativeExcerptFacade.Questions.GetById(dto.QuestionId);

            return new NormativeQuestionWrapperWithMaterialId
                   {
                       MaterialId = dto.MaterialId,
                       NormativeQuestion = normative
                   };
        }

        /// <summary>
        /// Numbering continues across pages. Example: pageNumber 3 with pageSize 20 starts
        /// startNumber at 40, and the pre-increment numbers the first question 41.
        /// </summary>
        private IEnumerable<NormativeExcerptQuestion> GetPageInternal(IDbConnection db, int topicId, int pageSize, int pageNumber)
        {
            var query = BuildPagingQuery(pageSize, pageNumber);
            var startNumber = (pageNumber - 1) * pageSize;

            var dto = db.SqlList<GetAllNormativeExcerptTopicQuestionsDto>(query, new { topicId, nodeId = _nodeData.Id });

            foreach (var item in dto)
            {
                var normative = GetNormativeQuestion(item);
                yield return MapQuestion(normative, item.Id, ++startNumber);
            }
        }

        /// <summary>
        /// Returns the number of rows the INSERT reports as affected. The id lookup and the insert
        /// share one transaction, so the set of excluded questions is read in the same unit of work
        /// as the insert.
        /// </summary>
        private int CopyMany(int targetTopicId, string questionsSqlCondition)
        {
            int itemsCount;
            using (var db = _connectionFactory.OpenDbConnection())
            {
                using (var tsr = db.OpenTransaction())
                {
                    // Collects the ids of every topic in the target topic's excerpt, including the
                    // target itself. sourceTopicsIds holds these ids despite its name.
                    var ids = db.Query<int>($"SELECT Id FROM NormativeExcerptTopics WHERE ExcerptId = (SELECT ExcerptId FROM NormativeExcerptTopics WHERE Id = {targetTopicId})");
                    var sourceTopicsIds = string.Join(",", ids);
                    // The inner join on the target topic yields no rows if that topic does not
                    // exist, so nothing is inserted. The NOT IN check skips any question already
                    // linked to any topic of the excerpt, and it sees only rows that existed
                    // before this insert.
                    itemsCount = db.ExecuteSql($@"INSERT INTO NormativeExcerptTopicQuestions (NormativeExcerptTopicId, QuestionId, ConcreteNormativeId) 
                SELECT {targetTopicId}, QuestionId, ConcreteNormativeId 
                FROM NormativeExcerptTopicQuestions 
                    INNER JOIN NormativeExcerptTopics topic ON topic.Id = {targetTopicId}
                WHERE 
                    {questionsSqlCondition}
                    AND QuestionId NOT IN ( 
                        SELECT QuestionId 
                        FROM NormativeExcerptTopicQuestions 
                        WHERE NormativeExcerptTopicId IN ( {sourceTopicsIds} ) )");
                    tsr.Commit();
                }
            }

            return itemsCount;
        }

        /// <summary>
        /// The IN subquery applies the node and topic joins, so an id from another topic or node
        /// deletes nothing.
        /// </summary>
        private static string GetDeleteSql()
        {
            return $"DELETE FROM NormativeExcerptTopicQuestions WHERE NormativeExcerptTopicQuestions.Id IN (SELECT q.Id {GetQuestionsFromAndWhereParts} AND q.Id = @questionId);";
        }
    }
}
