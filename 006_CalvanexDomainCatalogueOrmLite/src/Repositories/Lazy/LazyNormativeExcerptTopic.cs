/*
 * Represents a normative excerpt topic by id whose question references are read from the database
 * the first time Questions is read. Each row names a concrete normative and a question; the
 * normative is passed to each reference as returned by the shared provider's GetNormativeLazy
 * rather than loaded here.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Entities;
    using global::Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto;
    using ServiceStack.OrmLite;

    internal class LazyNormativeExcerptTopic : NormativeExcerptTopic
    {
        private IDbConnectionFactory _dbConnectionFactory;
        private LazyNormativeProvider<int> _normativeProvider;
        private Lazy<IEnumerable<NormativeExcerptTopicQuestionReference>> _questions;

        public LazyNormativeExcerptTopic(IDbConnectionFactory dbConnectionFactory,
            LazyNormativeProvider<int> normativeProvider,
            int id)
        {
            if (dbConnectionFactory == null)
                throw new ArgumentNullException("dbConnectionFactory");
            if (normativeProvider == null)
                throw new ArgumentNullException("normativeProvider");

            _dbConnectionFactory = dbConnectionFactory;
            _normativeProvider = normativeProvider;
            _questions = new Lazy<IEnumerable<NormativeExcerptTopicQuestionReference>>(GetQuestions);
            Id = id;
        }

        protected virtual IEnumerable<NormativeExcerptTopicQuestionReference> GetQuestions()
        {
            using (IDbConnection db = _dbConnectionFactory.OpenDbConnection())
            {
                // ToList materializes the references inside the using block, so the query finishes
                // before the connection is closed; rows are selected by this topic's Id.
                return db
                    .Query<GetNormativeExcerptTopicQuestionDto>("NormativeExcerptTopicId = @topicId", new { topicId = Id })
                    .Select(dto => new LazyNormativeExcerptTopicQuestionReference(
                        _normativeProvider.GetNormativeLazy(dto.ConcreteNormativeId),
                        dto.QuestionId))
                    .ToList();
            }
        }

        public override IEnumerable<NormativeExcerptTopicQuestionReference> Questions
        {
            get { return _questions.Value; }
            // Assigning Questions swaps in a Lazy that returns the given list, so no query runs
            // for it.
            protected set { _questions = new Lazy<IEnumerable<NormativeExcerptTopicQuestionReference>>(() => value); }
        }
    }
}
