/*
 * Holds what a random test generator returns: the updated question history, the chosen questions
 * and the serialized names of attached materials.
 */
using Calvanex.Briefing.Domain.Entities;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain
{
    public class CreateRandomBriefingTestResult
    {
        public BriefingHistory History { get; set; }
        public ICollection<BriefingQuestion> Questions { get; set; }
        public string SerializedMaterialsNames { get; set; }
    }
}
