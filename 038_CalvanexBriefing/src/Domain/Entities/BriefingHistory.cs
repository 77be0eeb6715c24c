/*
 * Persisted record, keyed by an int, that pairs a worker id with a briefing's unique id and type,
 * and keeps its last update time plus the last and previous question strings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using JALNOTIX.Core.Data;
using Calvanex.Briefing.Instructions;
using Calvanex.I18N;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.Domain.Entities
{
    public class BriefingHistory: Entity<int>
    {
        public virtual int WorkerId { get; set; }
        public virtual Guid BriefingUniqueId { get; set; }
        public virtual BriefingType Type { get; set; }

        public virtual DateTime LastUpdated { get; set; }
        public virtual string LastQuestions { get; set; }
        public virtual string PreviousQuestions { get; set; }

    }
}
