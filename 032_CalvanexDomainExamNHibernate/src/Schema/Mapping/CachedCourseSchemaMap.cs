/*
 * Maps cached course metadata to the CachedCourses table, with identity ids and most columns
 * required.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CachedCourseSchemaMap : ClassMap<CachedCourseSchema>
    {
        public CachedCourseSchemaMap()
        {
            Table(@"CachedCourses");

            Id(c => c.Id).GeneratedBy.Identity();

            Map(c => c.Code);
            // FileName is both indexed and unique, so two courses cannot share a file name.
            Map(c => c.FileName).Index("Index__CachedCourseSchema__FileName").Not.Nullable().Unique();
            Map(c => c.Name).Not.Nullable();
            // Indexed but not unique, so several rows can share one UniqueId.
            Map(c => c.UniqueId).Index("Index__CachedCourseSchema__UniqueId").Not.Nullable();
            Map(c => c.Version).Not.Nullable();
            Map(c => c.Checksum).Not.Nullable();
            Map(c => c.IsCommercial).Not.Nullable();
            Map(c => c.MaxErrors).Not.Nullable();
            // These two flags may be null, unlike the other flags.
            Map(c => c.IsQuestionnaire).Nullable();
            Map(c => c.HasTickets).Nullable();
        }
    }
}
