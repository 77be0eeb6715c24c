/*
 * Maps Profile's access group, owned courses and its link tables, with Profile as the side that
 * writes them.
 */
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class ProfileAutoMappingOverride : IAutoMappingOverride<Profile>
    {
        public void Override(AutoMapping<Profile> mapping)
        {
			mapping.References(p => p.AccessGroup).Column("AccessGroupId");

		    // The course rows own ProfileId, and removing a course from the set deletes its row
		    // through the all-delete-orphan cascade.
		    mapping.HasMany(p => p.Courses).KeyColumn("ProfileId").Inverse().Cascade.AllDeleteOrphan().AsSet();
		    // Read from ExamArea, not stored.
		    mapping.IgnoreProperty(p => p.ExamAreas);
		    // The link tables the schema initializer's and the reports' SQL name.
		    mapping.HasManyToMany(p => p.Employees).Table("Employee___Profile").ParentKeyColumn("ProfileId").ChildKeyColumn("EmployeeId");
		    // Not inverse here while the Employee and Group mappings are, so the profile side
		    // writes these link rows.
		    mapping.HasManyToMany(p => p.Groups).Table("Group___Profile").ParentKeyColumn("ProfileId").ChildKeyColumn("GroupId");
		    mapping.HasManyToMany(p => p.AdditionalEvents).Table("AdditionalEvent___Profile").ParentKeyColumn("ProfileId").ChildKeyColumn("AdditionalEventId");
		}
    }
}
