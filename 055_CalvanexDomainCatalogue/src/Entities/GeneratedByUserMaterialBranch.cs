using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Ветка материала, созданная пользователем
    /// </summary>
    public abstract class GeneratedByUserMaterialBranch : UserMaterialBranch
    {
        public GeneratedByUserMaterialBranch()
        {
            // Both distributions start empty, so neither is null on a new branch. Courses are
            // keyed by Guid and topics by name string.
            CoursesDistribution = new Dictionary<Guid, double>();
            TopicsDistribution = new Dictionary<String, double>();
        }

        /// <summary>
        /// Распределение курсов в тесте
        /// </summary>
        public virtual IDictionary<Guid, double> CoursesDistribution { get; protected set; }

        /// <summary>
        /// Тематики вопросов
        /// </summary>
        public virtual IDictionary<String, double> TopicsDistribution { get; protected set; }

        /// <summary>
        /// Тип распределения тем
        /// </summary>
        public virtual TopicDistributionType? TopicsDistributionType { get; protected set; }

        /// <summary>
        /// Тип курсов
        /// </summary>
        public virtual MaterialCourseType? CreatedByUserMaterialBranchType { get; protected set; }

        /// <summary>
        /// Категория
        /// </summary>
        public abstract UserMaterialCategory Category { get; }

        /// <summary>
        /// Источник курса: созданный пользователем
        /// </summary>
        public override CourseSource Origin
        {
            get { return CourseSource.GeneratedByUser; }
            set 
            {
                // Origin is fixed by the type. Assigning any value other than GeneratedByUser
                // throws ArgumentException, and assigning that value changes nothing.
                if (value != CourseSource.GeneratedByUser)
                    throw new ArgumentException("Only CourseSource.GeneratedByUser value allowed for Origin");
            }
        }

        /// <summary>Профиль, для которого был создан материал</summary>
        public virtual int ProfileId { get; set; }

        /// <summary>Id тэга, с которым был сгенерирован курс</summary>
        public virtual int TagId { get; set; }

        /// <summary>Имя исходника</summary>
        public virtual String SourceName { get; set; }

        /// <summary>Статус сборки тестов</summary>
        public virtual BranchStatus Status { get; set; }
    }
}
