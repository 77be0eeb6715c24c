using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Отрывок нормативов
    /// </summary>
    public abstract class NormativeExcerpt
    {
        /// <summary>
        /// ID
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Имя
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Темы
        /// </summary>
        public abstract IEnumerable<NormativeExcerptTopic> Topics { get; }

        /// <summary>
        /// Returns Name as is, so a null Name gives null rather than an empty string.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
