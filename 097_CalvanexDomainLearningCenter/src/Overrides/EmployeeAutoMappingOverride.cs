/*
 * Maps Employee with a composite index, fixed name lengths and named link tables, leaving the
 * employee side of each many-to-many inverse.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class EmployeeAutoMappingOverride : IAutoMappingOverride<Employee>
    {
        public void Override(AutoMapping<Employee> mapping)
        {
            // Both mappings give the same index name, so NHibernate builds one composite index
            // over IsActive and GroupId.
            mapping.Map(e => e.IsActive).Index("Entities_Employee_IsActive_GroupId");
            mapping.References(e => e.Group).Index("Entities_Employee_IsActive_GroupId");

            mapping.Map(e => e.Name).Length(50);
            mapping.Map(e => e.Surname).Length(50);
            mapping.Map(e => e.GivenName).Length(50);

            // The link table the schema initializer's and the reports' SQL name.
            mapping.HasManyToMany(e => e.Profiles).Table("Employee___Profile").ParentKeyColumn("EmployeeId").ChildKeyColumn("ProfileId").Inverse();
            // Inverse means the Employee side does not write link rows; for profiles, the Profile
            // mapping owns Employee___Profile.
            mapping.HasManyToMany(e => e.Appointments).Table("Appointment___Employee").ParentKeyColumn("EmployeeId").ChildKeyColumn("AppointmentId").Inverse();
            mapping.HasManyToMany(e => e.StudyFlows).Table("Studyflow___Employee").ParentKeyColumn("EmployeeId").ChildKeyColumn("StudyflowId").Inverse();
            // The employee table has no column for it.
            mapping.IgnoreProperty(e => e.AbsentReason);
        }
    }
}
