/*
 * Converts a stored SiteSchema into a domain Site, choosing the Site class from the schema's
 * SiteType. CurrentNode sites need no data. ForeignNode sites are wrapped so their node is
 * resolved through the repository later. Remote sites are rebuilt from two copied fields. Both
 * arguments are required even for a current-node site.
 */
using System;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.Common.Sites;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public static class SiteWrapHelper
    {
        public static Site Wrap(SiteSchema unwrapped, INodesRepository nodesRepo)
        {
            if (unwrapped == null) 
                throw new ArgumentNullException(nameof(unwrapped));

            if (nodesRepo == null)
                throw new ArgumentNullException(nameof(nodesRepo));

            switch (unwrapped.SiteType)
            {
                case SiteType.CurrentNode:
                    return new CurrentNodeSite();

                case SiteType.ForeignNode:
                    // The cast assumes a ForeignNode type always comes with a
                    // ForeignNodeSiteSchema; any other subtype throws InvalidCastException.
                    return new ForeignNodeSiteWrapper((ForeignNodeSiteSchema)unwrapped, nodesRepo);

                case SiteType.Remote:
                    var remoteSite = (RemoteSiteSchema)unwrapped;
                    // BindingKey and IsOffline are copied, so the returned RemoteSite is detached
                    // from the schema and later edits don't flow either way.
                    return new RemoteSite {BindingKey = remoteSite.BindingKey, IsOffline = remoteSite.IsOffline};

                default:
                    throw new NotSupportedException("Site type isn't supported: " + unwrapped.SiteType);
            }
        }
    }
}
