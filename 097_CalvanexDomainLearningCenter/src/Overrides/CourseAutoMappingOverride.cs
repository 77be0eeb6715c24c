/*
 * Adjusts the automatic NHibernate mapping of Course. Profiles becomes a many-to-many set, and
 * every other listed property is left out of the mapping, so it gets no column and is not loaded
 * or saved.
 */
using Calvanex.Domain.LearningCenter.Entities;
using FluentNHibernate.Automapping;
using FluentNHibernate.Automapping.Alterations;

namespace Calvanex.Domain.LearningCenter.Overrides
{
    public class CourseAutoMappingOverride : IAutoMappingOverride<Course>
    {
        public void Override(AutoMapping<Course> mapping)
        {
            // Mapped as a set, so the collection holds no duplicate profiles.
            mapping.HasManyToMany(m => m.Profiles).AsSet();
            // NHibernate does not fill this and the following ignored properties when it loads a
            // Course.
            mapping.IgnoreProperty(c => c.CourseDirectory);
            mapping.IgnoreProperty(c => c.TicketsDirectory);
            mapping.IgnoreProperty(c => c.CourseInfo);
            mapping.IgnoreProperty(c => c.TicketsInfo);
            mapping.IgnoreProperty(c => c.LastModified);
            mapping.IgnoreProperty(c => c.Assessor);
            mapping.IgnoreProperty(c => c.Questions);
            mapping.IgnoreProperty(c => c.Topics);
            mapping.IgnoreProperty(c => c.Scorms);
            mapping.IgnoreProperty(c => c.Documents);
            mapping.IgnoreProperty(c => c.Tickets);
            mapping.IgnoreProperty(c => c.PdfDocuments);
            mapping.IgnoreProperty(c => c.Trainings);
        }
    }
}
