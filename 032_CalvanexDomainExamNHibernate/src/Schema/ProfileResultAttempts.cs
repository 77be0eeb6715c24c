using System;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// A link of a profile result to one of its attempts (a row of the result/attempt link).
    /// </summary>
    public class ProfileResultAttempts
    {
        public virtual int ProfileResultSchemaId { get; set; }

        public virtual Guid ExamAttemptSchemaId { get; set; }
    }
}
