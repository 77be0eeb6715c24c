/*
 * Maps cached employees to CachedEmployees with identity ids; only Name, Surname and IsAnonymous
 * are required, the rest may be null.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedEmployeeSchemaMap : ClassMap<CachedEmployeeSchema>
    {
        public CachedEmployeeSchemaMap()
        {
            Table(@"CachedEmployees");

            Id(e => e.Id).GeneratedBy.Identity();

            Map(e => e.Name).Not.Nullable();
            Map(e => e.Surname).Not.Nullable();
            Map(e => e.IsAnonymous).Not.Nullable();
            Map(e => e.ThirdName);
            Map(e => e.Number);
            Map(e => e.Positions);
            Map(e => e.Snils);
            Map(e => e.Birthday);
            Map(e => e.Citizenship);
            Map(e => e.IdentificationNumber);
            Map(e => e.AdditionalProperty_0);
            Map(e => e.AdditionalProperty_1);
            Map(e => e.AdditionalProperty_2);
            Map(e => e.AdditionalProperty_3);
            Map(e => e.AdditionalProperty_4);

            // Saving an employee also saves or updates its company and placement.
            References(e => e.CompanyMapped).Column(@"CompanyId").Cascade.SaveUpdate();
            References(e => e.PlacementMapped).Column(@"PlacementId").Cascade.SaveUpdate();
            // Positions are linked through the CachedEmployeeCachedEmployeePositions join table,
            // one row per employee and position pair, and saving an employee cascades to the
            // positions as well; the Positions column above is a separate plain value.
            HasManyToMany(e => e.PositionsListMapped).ParentKeyColumn(@"EmployeeId").ChildKeyColumn(@"PositionsId").Table(@"CachedEmployeeCachedEmployeePositions").Cascade.SaveUpdate();
        }
    }
}
