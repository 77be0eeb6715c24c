/*
 * Maps StudyFlow onto the Studyflows table, with its employees and profiles held in explicit
 * many-to-many link tables.
 */
using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class StudyFlowAutoMappingOverride : IAutoMappingOverride<StudyFlow>
    {
        public void Override(AutoMapping<StudyFlow> mapping)
        {
            // The table and link tables the schema initializer's and the reports' SQL name.
            mapping.Table("Studyflows");
            // Both link tables key the study flow by StudyflowId. Any renamed table or column here
            // must still match the existing schema.
            mapping.HasManyToMany(s => s.Employees).Table("Studyflow___Employee").ParentKeyColumn("StudyflowId").ChildKeyColumn("EmployeeId");
            mapping.HasManyToMany(s => s.Profiles).Table("Studyflow___Profile").ParentKeyColumn("StudyflowId").ChildKeyColumn("ProfileId");
        }
    }
}
