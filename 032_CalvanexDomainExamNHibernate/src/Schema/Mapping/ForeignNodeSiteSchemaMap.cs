/*
 * Registers this subclass under discriminator value 2 and adds node id and node type columns.
 */
using FluentNHibernate.Mapping;

namespace Calvanex.Domain.Exam.NHibernate.Schema.Mapping
{
    public class ForeignNodeSiteSchemaMap : SubclassMap<ForeignNodeSiteSchema>
    {
        public ForeignNodeSiteSchemaMap()
        {
            DiscriminatorValue(2);
            Map(a => a.NodeId);
            Map(a => a.NodeType).CustomType<KnowledgeControlReason>();
        }
    }
}
