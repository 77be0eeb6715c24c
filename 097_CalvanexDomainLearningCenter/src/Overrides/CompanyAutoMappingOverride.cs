using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class CompanyAutoMappingOverride : IAutoMappingOverride<Company>
    {
        public void Override(AutoMapping<Company> mapping)
        {
            // The link table the schema initializer's and the reports' SQL name.
            mapping.HasManyToMany(c => c.Profiles).Table("Company___Profile").ParentKeyColumn("CompanyId").ChildKeyColumn("ProfileId");
            // The company table has no columns for them.
            mapping.IgnoreProperty(c => c.Address);
            mapping.IgnoreProperty(c => c.Description);
            mapping.IgnoreProperty(c => c.RosMinTrudApiKey);
        }
    }
}
