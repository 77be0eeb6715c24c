using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Ветка материала, сгенерированная из нормативов
    /// </summary>
    public abstract class GeneratedFromNormativesUserMaterialBranch : UserMaterialBranch, ITestFromNormatives, ITicketOptions
    {
        public GeneratedFromNormativesUserMaterialBranch()
        {
            // Keyed by topic, so lookups use the topic's Equals and GetHashCode. Topics with the
            // same Name share one key, and all default topics share another.
            TopicsDistribution = new Dictionary<NormativeExcerptTopic, double>();
        }

        /// <summary>
        /// Профессия
        /// </summary>
        public abstract Profession Profession { get; }

        /// <summary>
        /// Отрывок
        /// </summary>
        public abstract NormativeExcerpt Excerpt { get; }

        /// <summary>
        /// Распределение тем в отрывке
        /// </summary>
        public virtual IDictionary<NormativeExcerptTopic, double> TopicsDistribution { get; protected set; }

        /// <summary>
        /// Источник курса: созданный из нормативов
        /// </summary>
        public override CourseSource Origin
        {
            get { return CourseSource.GeneratedFromNormatives; }
            set 
            {
                // Only GeneratedFromNormatives is accepted; any other value throws
                // ArgumentException.
                if (value != CourseSource.GeneratedFromNormatives)
                    throw new ArgumentException("Only CourseSource.GeneratedFromNormatives value allowed for Origin");
            }
        }
    }
}
