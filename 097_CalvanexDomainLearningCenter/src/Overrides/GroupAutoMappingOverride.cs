using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using FluentNHibernate.Mapping;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class GroupAutoMappingOverride : IAutoMappingOverride<Group>
    {
        public void Override(AutoMapping<Group> mapping)
        {
            mapping.Map(g => g.Prefix).Unique();
            // The link table the schema initializer's and the reports' SQL name.
            mapping.HasManyToMany(g => g.Profiles).Table("Group___Profile").ParentKeyColumn("GroupId").ChildKeyColumn("ProfileId").Inverse();
            mapping.Map(g => g.EmployeesCount)
                .Formula("(SELECT COUNT(e.Id) FROM Calvanex_Domain__Calvanex_Domain_LearningCenter_Entities_Employee e WHERE e.GroupId=Id AND e.IsActive=1)")
                .Access.ReadOnlyPropertyThroughCamelCaseField(Prefix.Underscore);
            // The group table has no column for it.
            mapping.IgnoreProperty(g => g.SortingOrder);
        }
    }
}
