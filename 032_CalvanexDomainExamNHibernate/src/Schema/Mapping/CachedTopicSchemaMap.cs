/*
 * Maps cached topics to CachedTopics with identity ids; each topic must belong to a course.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedTopicSchemaMap : ClassMap<CachedTopicSchema>
    {
        public CachedTopicSchemaMap()
        {
            Table(@"CachedTopics");

            Id(t => t.Id).GeneratedBy.Identity();

            // UniqueId and CourseId form one unique key, so a UniqueId may repeat across courses
            // but only once within a course.
            Map(t => t.UniqueId).Not.Nullable().UniqueKey("UniqueIndex_CachedTopic_UniqueIdAndCourse");
            Map(t => t.Name).Not.Nullable();
            Map(t => t.ScormsCount).Not.Nullable();
            Map(t => t.DocumentsCount).Not.Nullable();

            References(t => t.CourseMapped).Column("CourseId").Not.Nullable().Cascade.SaveUpdate().UniqueKey("UniqueIndex_CachedTopic_UniqueIdAndCourse");
        }
    }
}
