/*
 * Registers this subclass under discriminator value 1, with no columns of its own.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class CurrentNodeSiteSchemaMap : SubclassMap<CurrentNodeSiteSchema>
    {
        public CurrentNodeSiteSchemaMap()
        {
            DiscriminatorValue(1);

        }
    }
}
