/*
 * Excerpt entity whose Topics come from a list given at construction. A null list is refused, so
 * Topics never returns null, and the reference to the caller's list is stored as given.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    public class NormativeExcerptDto : NormativeExcerpt
    {
        private List<NormativeExcerptTopic> _topics;

        public NormativeExcerptDto(List<NormativeExcerptTopic> topics)
        {
            if (topics == null)
            {
                throw new ArgumentNullException("topics");
            }
            _topics = topics;
        }

        public override IEnumerable<NormativeExcerptTopic> Topics
        {
            get { return _topics; }
        }
    }
}
