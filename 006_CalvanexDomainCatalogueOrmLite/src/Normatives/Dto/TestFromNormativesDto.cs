/*
 * Plain ITestFromNormatives implementation whose members are all settable. Unlike the contract,
 * TopicsDistribution is keyed by topic objects rather than ints, and no setter checks its value.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    public class TestFromNormativesDto : ITestFromNormatives
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public Profession Profession { get; set; }
        public NormativeExcerpt Excerpt { get; set; }
        public IDictionary<NormativeExcerptTopic, double> TopicsDistribution { get; set; }
        public int TicketsAmount { get; set; }
        public int QuestionsInTicket { get; set; }
        public int AllowedMistakesCount { get; set; }
    }
}
