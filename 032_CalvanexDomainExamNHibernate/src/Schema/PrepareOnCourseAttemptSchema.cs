/*
 * Express test on a course, keyed by a Guid. It holds a list of per-topic states and two
 * percentages, and reports ExpressTestOnCourse as its type.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class PrepareOnCourseAttemptSchema : AttemptSchema, IEntity<Guid>
    {
        public PrepareOnCourseAttemptSchema()
        {
            // The list starts empty so topic states can be added right after construction.
            TopicsStateMapped = new List<PrepareTopicResultSchema>();
        }

        public virtual IList<PrepareTopicResultSchema> TopicsStateMapped { get; set; }

        public virtual double QuestionsFromTopicPercent { get; set; }

        public virtual double AllowedMistakesPercent { get; set; }

        public override AttemptType AttemptType => AttemptType.ExpressTestOnCourse;

        #region IEntity

        object IEntity.Id
        {
            get { return Id; }
            // The boxed value must be a Guid; the string form of a Guid throws
            // InvalidCastException.
            set { Id = (Guid)value; }
        }
        #endregion IEntity
        
    }
}
