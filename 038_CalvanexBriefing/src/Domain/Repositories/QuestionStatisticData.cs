/*
 * Serializable record of per-question statistics, carrying briefing ids, names and types,
 * instruction reference info, the question text and its hash, and three integer counters, with no
 * logic of its own.
 */
using System.Runtime.Serialization;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Members serialize in Order 1 to 9 under the names given in their DataMember attributes.
    /// </summary>
    [DataContract(Namespace = BriefingDataApplication.RestHeader)]
    public class QuestionStatisticData
    {
        [DataMember(Name = "BriefingIds", Order = 1)]
        public int[] BriefingIds { get; set; }

        /// <summary>
        /// Serialized under the key BriefingName even though the property name is plural, so
        /// clients see the singular key.
        /// </summary>
        [DataMember(Name = "BriefingName", Order = 2)]
        public string[] BriefingNames { get; set; }

        [DataMember(Name = "BriefingTypes", Order = 3)]
        public BriefingType[] BriefingTypes { get; set; }

        [DataMember(Name = "InstructionReferenceInfo", Order = 4)]
        public string[] InstructionReferenceInfo { get; set; }

        [DataMember(Name = "QuestionText", Order = 5)]
        public string QuestionText { get; set; }

        [DataMember(Name = "QuestionTextHash", Order = 6)]
        public string QuestionTextHash { get; set; }

        [DataMember(Name = "Count", Order = 7)]
        public int Count { get; set; }

        [DataMember(Name = "AttemptNumber", Order = 8)]
        public int AttemptNumber { get; set; }

        [DataMember(Name = "Errors", Order = 9)]
        public int Errors { get; set; }
    }
}
