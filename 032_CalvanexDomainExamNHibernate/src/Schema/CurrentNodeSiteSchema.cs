/*
 * A site kind with no fields of its own beyond those of SiteSchema.
 */
using Calvanex.Domain.Common.Nodes;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    public class CurrentNodeSiteSchema : SiteSchema
    {
        public CurrentNodeSiteSchema()
        {

        }
    }
}
