/*
 * Keeps four Normative properties out of the automatic NHibernate mapping, so they are neither
 * stored as columns nor filled when an object is loaded.
 */
using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class NormativeAutoMappingOverride : IAutoMappingOverride<Normative>
    {
        public void Override(AutoMapping<Normative> mapping)
        {
            mapping.IgnoreProperty(c => c.NormativeDirectory);
            mapping.IgnoreProperty(c => c.NormativeInfo);
            mapping.IgnoreProperty(c => c.Questions);
            mapping.IgnoreProperty(c => c.Items);
        }
    }
}
