/*
 * Maps cached companies to the CachedCompanies table with identity ids.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedCompanySchemaMap : ClassMap<CachedCompanySchema>
    {
        public CachedCompanySchemaMap()
        {
            Table(@"CachedCompanies");

            Id(c => c.Id).GeneratedBy.Identity();

            Map(c => c.Name).Not.Nullable().UniqueKey("cachedcompanies_name_inn_key");
            // Name and INN together form one unique key; INN carries a database default so it
            // meets not-null when inserted without a value.
            Map(c => c.INN).Not.Nullable().Default("").UniqueKey("cachedcompanies_name_inn_key");
        }
    }
}
