/*
 * Maps cached placements to CachedPlacements with an identity key and a name.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    /// <summary>
    /// Данные о дислокациях, загруженные из Catalogue
    /// </summary>
    public class CachedPlacementSchemaMap : ClassMap<CachedPlacementSchema>
    {
        public CachedPlacementSchemaMap()
        {
            Table("CachedPlacements");

            Id(c => c.Id).GeneratedBy.Identity();

            // Unique adds a unique constraint, so the database rejects a second placement with an
            // existing name.
            Map(c => c.Name).Not.Nullable().Unique();
        }
    }
}
