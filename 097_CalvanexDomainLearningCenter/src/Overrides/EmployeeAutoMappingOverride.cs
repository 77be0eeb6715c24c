using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class EmployeeAutoMappingOverride : IAutoMappingOverride<Employee>
    {
        public void Override(AutoMapping<Employee> mapping)
        {
            mapping.Map(e => e.IsActive).Index("Entities_Employee_IsActive_GroupId");
            mapping.References(e => e.Group).Index("Entities_Employee_IsActive_GroupId");

            mapping.Map(e => e.Name).Length(50);
            mapping.Map(e => e.Surname).Length(50);
            mapping.Map(e => e.GivenName).Length(50);
        }
    }
}
