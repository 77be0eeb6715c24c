/*
 * FluentNHibernate automapping override for Worker's collections and its Guid column.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Conventions.Helpers;
using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain.Overrides
{
    public class WorkerAutoMappingOverride : IAutoMappingOverride<Worker>
    {
        public void Override(AutoMapping<Worker> mapping)
        {
            // Logins and the three result collections are mapped as one-to-many.
            mapping.HasMany(w => w.Logins);
            mapping.HasMany(w => w.BriefingResults);
            mapping.HasMany(w => w.AdvertResults);
            mapping.HasMany(w => w.InstructionResults);
            // Profiles are a many-to-many set.
            mapping.HasManyToMany(w => w.Profiles).AsSet();
            // Guid is written on insert only, since it is excluded from updates. It must be
            // non-null and unique across workers.
            mapping.Map(w => w.Guid).Not.Update().Not.Nullable().Unique();
        }
    }
}
