/*
 * A site kind that adds a node Guid and a NodeType to SiteSchema.
 */
using System;
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class ForeignNodeSiteSchema : SiteSchema
    {
        public virtual Guid NodeId { get; set; }
        public virtual NodeType NodeType { get; set; }
    }
}
