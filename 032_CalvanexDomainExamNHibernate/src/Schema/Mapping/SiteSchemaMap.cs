/*
 * Maps sites to the Sites table, and subclass maps tell site kinds apart by the integer SiteType
 * column.
 */
using FluentNHibernate.Mapping;
using Calvanex.Domain.Common.Sites;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class SiteSchemaMap : ClassMap<SiteSchema>
    {
        public SiteSchemaMap()
        {

            Table("Sites");

            Id(a => a.Id).GeneratedBy.Identity();
            // Not.Insert and Not.Update make this property read-only, because NHibernate already
            // writes the discriminator into SiteType and writing it twice would repeat the column
            // in inserts.
            Map(a => a.SiteTypeMapped).Column("SiteType").CustomType<SiteType>().Not.Insert().Not.Update();

            DiscriminateSubClassesOnColumn("SiteType")
                .SqlType("integer");
        }
    }
}
