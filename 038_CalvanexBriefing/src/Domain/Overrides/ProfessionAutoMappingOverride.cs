/*
 * FluentNHibernate automapping override for Profession's collections and its unmapped Period.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    public class ProfessionAutoMappingOverride : IAutoMappingOverride<Profession>
    {
        public void Override(AutoMapping<Profession> mapping)
        {
            // Instructions are mapped as a many-to-many set, so duplicates are not kept.
            mapping.HasManyToMany(i => i.Instructions).AsSet();
            // Subdivisions are a many-to-many set, and Cascade.None means saving a profession does
            // not save or delete subdivisions.
            mapping.HasManyToMany(i => i.Subdivisions).Cascade.None().AsSet();
            // Briefings are many-to-many with no cascade, and no AsSet is applied here.
            mapping.HasManyToMany(i => i.Briefings).Cascade.None();
            // Period is excluded from the mapping, so it is not stored.
            mapping.IgnoreProperty(i=> i.Period);
        }
    }
}
