/*
 * Stores a cached question with its topic and its answers as schema types. The base Answers
 * property returns the answers sorted by Number, and the sorted array is built once and then
 * reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;
using ServiceStack.Text;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedQuestionSchema : CachedQuestion, IEntity<int>
    {
        /// <summary>
        /// Created on the first read of Answers from whatever AnswersMapped holds at that moment;
        /// later changes to the list do not alter the array.
        /// </summary>
        private Lazy<CachedAnswer[]> _answers;

        public CachedQuestionSchema()
        {
            AnswersMapped = new List<CachedAnswerSchema>();
            _answers = new Lazy<CachedAnswer[]>(GetAnswers);
        }

        private CachedAnswer[] GetAnswers()
        {
            // Sorts in ascending order, so answers numbered 3, 1, 2 come out as 1, 2, 3.
            return AnswersMapped.OrderBy(a => a.Number).ToArray();
        }

        public virtual CachedTopicSchema TopicMapped { set; get; }

        public override CachedTopic Topic => TopicMapped;

        public virtual IList<CachedAnswerSchema> AnswersMapped { get; set; }

        public override CachedAnswer[] Answers => _answers.Value;

        #region IEntity

        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int) value; }
        }
        #endregion IEntity
    }
}
