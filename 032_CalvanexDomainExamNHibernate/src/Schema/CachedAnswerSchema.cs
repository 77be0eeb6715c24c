/*
 * Persistable form of a cached answer. It adds an int key and a link to the question schema that
 * owns it, and exposes the key through the untyped IEntity interface.
 */
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CachedAnswerSchema : CachedAnswer, IEntity<int>
    {
        public virtual int Id { get; set; }
        public virtual CachedQuestionSchema QuestionMapped { get; set; }

        #region IEntity


        object IEntity.Id
        {
            get { return Id; }
            set { Id = (int)value; }
        }

        #endregion IEntity
    }
}
