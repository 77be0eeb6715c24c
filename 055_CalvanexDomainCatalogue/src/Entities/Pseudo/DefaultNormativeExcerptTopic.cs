/*
 * A catch-all topic for normative questions that fall outside any excerpt, named from a localized
 * string.
 */
using System;
using ServiceStack.DataAnnotations;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Entities.Pseudo
{
    /// <summary>
    /// Дефолтная тема для всех вопросов не попавших в отрывок
    /// </summary>
    public sealed class DefaultNormativeExcerptTopic : NormativeExcerptTopic
    {
        public DefaultNormativeExcerptTopic()
        {
            Name = EntityStrings.NormativeQuestionsNotInExcerpt;
        }

        /// <summary>
        /// Every instance equals every other default topic and nothing else, and all share one
        /// hash, so a set or dictionary of topics holds at most one default entry.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            return obj is DefaultNormativeExcerptTopic;
        }

        public override Int32 GetHashCode()
        {
            return typeof(DefaultNormativeExcerptTopic).GetHashCode();
        }

        /// <summary>
        /// Sorts after every ordinary topic and ties only with another default. The base CompareTo
        /// returns -1 against a default, so both directions agree.
        /// </summary>
        public override Int32 CompareTo(NormativeExcerptTopic other)
        {
            if (!(other is DefaultNormativeExcerptTopic)) return 1;
            return 0;
        }
    }
}
