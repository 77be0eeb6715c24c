/*
 * Declares the storage contract for Normative entities keyed by int, which also takes on
 * IMaterialRepository. It adds statistics and lookups by branch id and by unique Guid.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeRepository : 
        IMaterialRepository<Normative>, 
        IRepository<Normative, int>, 
        IInsertableRepository<Normative, int>, 
        IEntityProvider<Normative, int>
    {
        /// <summary>
        /// The statistics come back as one NormativesInfo value.
        /// </summary>
        NormativesInfo GetStatistics();

        Normative GetByBranchId(int id);

        Normative GetByUniqueId(Guid uniqueId);
    }
}
