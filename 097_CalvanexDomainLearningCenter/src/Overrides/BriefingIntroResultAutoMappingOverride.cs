using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class BriefingIntroResultAutoMappingOverride : IAutoMappingOverride<BriefingIntroResult>
    {
        public void Override(AutoMapping<BriefingIntroResult> mapping)
        {
            // The briefing is an entity of the briefing module's own database (038); this module's
            // mappings do not hold it.
            mapping.IgnoreProperty(r => r.Briefing);
        }
    }
}
