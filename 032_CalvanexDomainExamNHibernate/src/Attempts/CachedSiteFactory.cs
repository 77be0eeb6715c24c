/*
 * Returns the site row whose type is CurrentNode, or a new unsaved CurrentNodeSiteSchema when none
 * exists.
 */
using System;
using System.Linq;
using Calvanex.Domain.Common.Sites;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public class CachedSiteFactory
    {
        private readonly IRepositoryFactory _repoFactory;

        public CachedSiteFactory(IRepositoryFactory repoFactory)
        {
            if (repoFactory == null)
            {
                throw new ArgumentNullException("repoFactory");
            }
            _repoFactory = repoFactory;
        }

        private static SiteSchema GetOrCreateCurrentNodeSite(IRepository<SiteSchema, int> siteRepo)
        {
            // If several rows have the CurrentNode type, whichever FirstOrDefault yields is
            // returned; a new instance is not persisted here.
            return siteRepo.FirstOrDefault(s => s.SiteTypeMapped == SiteType.CurrentNode) ??
                   new CurrentNodeSiteSchema();
        }

        public SiteSchema GetOrCreateCurrentNodeSite()
        {
            // Each call asks the factory for a fresh SiteSchema repository.
            return GetOrCreateCurrentNodeSite(_repoFactory.CreateFor<SiteSchema, int>());
        }
    }
}
