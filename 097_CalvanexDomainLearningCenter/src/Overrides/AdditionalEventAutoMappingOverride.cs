/*
 * Adjusts the automapping of AdditionalEvent so NHibernate leaves its Settings property out of the
 * table.
 */
using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class AdditionalEventAutoMappingOverride : IAutoMappingOverride<AdditionalEvent>
    {
        /// <summary>
        /// FluentNHibernate calls this while building the mapping.
        /// </summary>
        public void Override(AutoMapping<AdditionalEvent> mapping)
        {
            // Read from JsonSettings, not stored.
            mapping.IgnoreProperty(e => e.Settings);
        }
    }
}
