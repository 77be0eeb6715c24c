using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class AdditionalEventAutoMappingOverride : IAutoMappingOverride<AdditionalEvent>
    {
        public void Override(AutoMapping<AdditionalEvent> mapping)
        {
            // Settings is read from JsonSettings, which is the stored column.
            mapping.IgnoreProperty(e => e.Settings);
        }
    }
}
