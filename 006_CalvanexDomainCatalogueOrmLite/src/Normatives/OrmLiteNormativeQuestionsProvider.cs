/*
 * Turns questions stored in normative documents into course Question objects. Documents are loaded
 * through the facade repository. When an excerpt is given, one SQL query finds which questions
 * under a document item belong to the excerpt's topics. Those questions are numbered by their
 * place in their topic; all others are numbered in document order under a default topic.
 * TopicFlyweight keeps one topic object per topic id within a single GetQuestions call.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives
{
    public class OrmLiteNormativeQuestionsProvider : INormativeQuestionsProvider
    {
        private const string GetExcerptQuestionsInItemQuery = "SELECT " +
            "netq.Id," +
            "netq.QuestionId AS QuestionId, " +
            "net.Id AS TopicId, " +
            "net.Name AS TopicName " +
            "FROM NormativeExcerptTopics net " +
            "INNER JOIN NormativeExcerptTopicQuestions netq ON netq.NormativeExcerptTopicId = net.Id " +
            "INNER JOIN NormativeQuestionCacheEntry nqce ON nqce.QuestionId = netq.QuestionId " +
            "WHERE netq.ConcreteNormativeId = @normativeId AND net.ExcerptId = @excerptId AND nqce.ParentItemId = @itemId";

        private INormativeRepository _normativeRepository;
        private global::Calvanex.Core.IMaterialRepository<INormativeFacade> _facadeRepository;
        private IDbConnectionFactory _connectionFactory;

        public OrmLiteNormativeQuestionsProvider(IDbConnectionFactory connectionFactory, global::Calvanex.Core.IMaterialRepository<INormativeFacade> facadeRepository, INormativeRepository normativeRepository)
        {
            if (connectionFactory == null)
            {
                throw new ArgumentNullException("connectionFactory");
            }
            if (facadeRepository == null)
            {
                throw new ArgumentNullException("facadeRepository");
            }
            if (normativeRepository == null)
            {
                throw new ArgumentNullException("normativeRepository");
            }

            _connectionFactory = connectionFactory;
            _facadeRepository = facadeRepository;
            _normativeRepository = normativeRepository;
        }

        /// <summary>
        /// Unlike the contents provider's version, this one throws when the document cannot be
        /// loaded instead of returning null.
        /// </summary>
        private INormativeFacade OpenNormative(Normative normative)
        {
            var facade = _facadeRepository.Load(normative.FileName);
            if (facade == null)
            {
                throw new InvalidOperationException("Failed to load normative");
            }
            return facade;
        }

        /// <summary>
        /// Returns null instead of throwing when the item id is unknown or when the item's root id
        /// is not among the document's items.
        /// </summary>
        private NormativeDocumentItem OpenNormativeItem(Normative normative, Guid itemId)
        {
            var facade = OpenNormative(normative);
            var item = facade.Items.GetById(itemId);
            if (item == null || !facade.Items.Contains(item.Root.Id))
            {
                item = null;
            }
            return item;
        }

        /// <summary>
        /// Builds an excerpt question that carries its database link id (0 for questions outside
        /// the excerpt) and its topic, then fills in the shared fields.
        /// </summary>
        protected virtual NormativeExcerptQuestion MapNormativeQuestion(int questionDbId, NormativeQuestion question, NormativeExcerptTopic topic, int number)
        {
            var q = new SimpleNormativeExcerptQuestion(topic) { Id = questionDbId };
            MapNormativeQuestion(q, question, number);
            return q;
        }

        protected virtual Question MapQuestion(NormativeQuestion normativeQuestion, int number)
        {
            var q = new Question();
            MapNormativeQuestion(q, normativeQuestion, number);
            return q;
        }

        protected virtual void MapNormativeQuestion(Question question, NormativeQuestion normativeQuestion, int number)
        {
            // AllowMultiple is true only for the Multiple answer type.
            question.AllowMultiple = normativeQuestion.AnswerType == Calvanex.Courses.CourseAnswerType.Multiple;
            question.AnswerType = (Common.Questions.CourseAnswerType)normativeQuestion.AnswerType; // the same members and values
            // New Answer objects are built, so the mapped question does not hold the document's
            // own answer instances.
            question.Answers = (from a in normativeQuestion.Answers
                                select new Answer { Id = a.Id, IsCorrect = a.IsCorrect, Text = a.Text }).ToArray();
            question.Help = normativeQuestion.Help;
            question.Number = number;
            question.Text = normativeQuestion.Text;
            question.UniqueId = normativeQuestion.Id;
        }

        /// <summary>
        /// Overload without an excerpt: every question goes under the default topic and is numbered
        /// 1, 2, 3 and so on in document order.
        /// </summary>
        public IEnumerable<NormativeExcerptQuestion> GetQuestions(Normative normative, Guid itemId)
        {
            return GetQuestions(normative, null, itemId);
        }

        /// <summary>
        /// Iterator method: the null check and all loading run only on first enumeration, so a null
        /// normative throws at that point and not at the call.
        /// </summary>
        public IEnumerable<NormativeExcerptQuestion> GetQuestions(Normative normative, NormativeExcerpt excerpt, Guid itemId)
        {
            if (normative == null)
            {
                throw new ArgumentNullException("normative");
            }
            var item = OpenNormativeItem(normative, itemId);
            if (item == null)
            {
                yield break;
            }

            // One default topic is shared by every question outside the excerpt, and the
            // flyweight's cache lives only for this enumeration.
            var defaultTopic = new DefaultNormativeExcerptTopic();
            var topicFlyweight = new TopicFlyweight(_connectionFactory, _normativeRepository);
            IDictionary<Guid, GetExcerptQuestionsInItemDto> questionsMembership = null;
            if (excerpt != null)
            {
                using (var connection = _connectionFactory.OpenDbConnection())
                {
                    var parameters = new { normativeId = normative.Id, excerptId = excerpt.Id, itemId = itemId };
                    // GroupBy followed by First keeps one row per question, so ToDictionary cannot
                    // fail on a duplicate key; which row survives depends on the order the rows
                    // are read.
                    questionsMembership = connection.Query<GetExcerptQuestionsInItemDto>(GetExcerptQuestionsInItemQuery, parameters)
                        .GroupBy(e => e.QuestionId)
                        .Select(e => e.First())
                        .ToDictionary(k => k.QuestionId);
                }
            }

            // Only questions outside the excerpt advance this counter, so they get 1, 2, 3 in
            // document order however many excerpt questions fall between them.
            int number = 0;
            foreach (var q in item.Questions)
            {
                GetExcerptQuestionsInItemDto membership;
                // questionsMembership stays null when there is no excerpt; checking excerpt first
                // keeps TryGetValue from being called on null.
                if (excerpt != null && questionsMembership.TryGetValue(q.Id, out membership))
                {
                    var topic = topicFlyweight.GetTopic(membership.TopicId, membership.TopicName);
                    // The 1-based position of the question in its topic's question list; the third
                    // question gives 3. A question missing from that list gives FindIndex -1 + 1 =
                    // 0. The topic's questions are enumerated again for every question.
                    var questionPosition = topic.Questions.ToList().FindIndex(q1 => q1.QuestionId == q.Id) + 1;
                    yield return MapNormativeQuestion(membership.Id, q, topic, questionPosition);
                }
                else
                {
                    yield return MapNormativeQuestion(0, q, defaultTopic, ++number);
                }
            }
        }

        /// <summary>
        /// Groups the topic's questions by normative. For each group, it takes the questions under
        /// the item, keeps those in this topic and sorts them by Number; the first group with any
        /// result wins. Returns null when the topic has no questions or no group matches. The
        /// result is deferred, so Any runs the query once and the caller's enumeration runs it
        /// again.
        /// </summary>
        public IEnumerable<NormativeExcerptQuestion> GetQuestions(NormativeExcerptTopic topic, NormativeExcerpt excerpt, Guid itemId)
        {
            if (!topic.Questions.Any())
            {
                return null;
            }
            foreach (var g in topic.Questions.GroupBy(x => x.Normative))
            {
                var q = from q1 in GetQuestions(g.Key, excerpt, itemId)
                        where q1.Topic.Id == topic.Id
                        orderby q1.Number
                        select q1;
                if (q.Any())
                {
                    return q;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns null for an unknown question id and throws if the document fails to load. Number
        /// 0 is used because no position applies.
        /// </summary>
        public Question GetQuestion(Normative normative, Guid questionId)
        {
            if (normative == null)
            {
                throw new ArgumentNullException("normative");
            }
            var question = OpenNormative(normative).Questions.GetById(questionId);
            if (question == null)
            {
                return null;
            }
            return MapQuestion(question, 0);
        }

        /// <summary>
        /// Cache of topics by id for one GetQuestions call, so that questions of the same topic
        /// share one topic object.
        /// </summary>
        private class TopicFlyweight
        {
            private IDictionary<int, NormativeExcerptTopic> _topics;
            private IDbConnectionFactory _dbConnectionFactory;
            private INormativeRepository _normativeRepository;

            public TopicFlyweight(IDbConnectionFactory dbConnectionFactory, INormativeRepository normativeRepository)
            {
                _dbConnectionFactory = dbConnectionFactory;
                _normativeRepository = normativeRepository;
                _topics = new Dictionary<int, NormativeExcerptTopic>();
            }

            public NormativeExcerptTopic GetTopic(int id, string name)
            {
                NormativeExcerptTopic topic;
                if (_topics.TryGetValue(id, out topic))
                {
                    return topic;
                }

                // The name comes from the query row and is set at once; the topic receives the
                // connection factory and a normative lookup by id for whatever else it loads.
                var normativeProvider = new LazyNormativeProvider<int>(_normativeRepository.GetById);
                topic = new LazyNormativeExcerptTopic(_dbConnectionFactory, normativeProvider, id)
                {
                    Name = name
                };
                // Add cannot meet a duplicate key here because the lookup above has just missed.
                _topics.Add(id, topic);
                return topic;
            }
        }
    }
}
