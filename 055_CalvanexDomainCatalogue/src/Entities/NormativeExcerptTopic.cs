using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack.DataAnnotations;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Entities
{
    /// <summary>
    /// Тема нормативного отрезка
    /// </summary>
    public class NormativeExcerptTopic : IComparable<NormativeExcerptTopic>
    {
        public NormativeExcerptTopic()
        {
            Questions = Enumerable.Empty<NormativeExcerptTopicQuestionReference>();
        }

        /// <summary>
        /// Id
        /// </summary>
        public virtual int Id { get; set; }

        /// <summary>
        /// Название
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Ссылки на вопросы
        /// </summary>
        public virtual IEnumerable<NormativeExcerptTopicQuestionReference> Questions { get; protected set; }

        /// <summary>
        /// Метод сравнения.
        /// </summary>
        /// <param name="other">Тема, с которой необходимо сравнить.</param>
        /// <returns>Значение меньше нуля, равное нулю или больше нуля в зависимости от того, 
        /// сравнивается ли этот экземпляр с объектом <see cref="other"/> и как именно.</returns>
        public virtual int CompareTo(NormativeExcerptTopic other)
        {
            // Null sorts first and the default topic always sorts last. Other topics are ordered
            // by Name with a culture-sensitive comparison, and a null Name comes first.
            if (other == null) return 1;
            if (other is DefaultNormativeExcerptTopic) return -1;
            return String.Compare(Name, other.Name);
        }

        public override int GetHashCode()
        {
            // A null Name hashes like an empty one. The flag keeps a regular topic and the default
            // topic with the same Name apart.
            return (Name ?? String.Empty).GetHashCode() ^ (this is DefaultNormativeExcerptTopic).GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            // Equality is by Name only and ignores Id. A regular topic never equals the default
            // one.
            var topic = (obj as NormativeExcerptTopic);
            return topic != null && !(topic is DefaultNormativeExcerptTopic) && String.Equals(Name, topic.Name);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
