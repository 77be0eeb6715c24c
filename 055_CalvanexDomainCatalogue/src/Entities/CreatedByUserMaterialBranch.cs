using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Ветка материала, созданная пользователем
    /// </summary>
    public abstract class CreatedByUserMaterialBranch : UserMaterialBranch
    {
        public CreatedByUserMaterialBranch()
        {
            // Starts empty, so the distribution is never null on a new branch; keys are Guids.
            TopicsDistribution = new Dictionary<Guid, double>();
        }

        /// <summary>
        /// Распределение вопросов по темам
        /// </summary>
        public virtual IDictionary<Guid, double> TopicsDistribution { get; protected set; }

        /// <summary>
        /// Лимит вопросов по темам
        /// </summary>
        public virtual TopicDistributionType? TopicsDistributionType { get; protected set; }

        /// <summary>
        /// Источник курса: созданный пользователем
        /// </summary>
        public override CourseSource Origin
        {
            get { return CourseSource.CreatedByUser; }
            set 
            {
                // Origin is fixed by the type. The setter accepts only the same value, and
                // anything else throws ArgumentException.
                if (value != CourseSource.CreatedByUser)
                    throw new ArgumentException("Only CourseSource.CreatedByUser value allowed for Origin");
            }
        }
    }
}
