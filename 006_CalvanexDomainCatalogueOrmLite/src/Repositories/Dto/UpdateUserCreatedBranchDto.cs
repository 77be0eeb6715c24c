/*
 * Adds the Guid-keyed topic distribution and its distribution type to the branch ticket settings
 * for updating a created-by-user branch.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class UpdateUserCreatedBranchDto : UpdateUserBranchDto
    {
        public IDictionary<Guid, double> CreatedByUserMaterialBranchTopicsDistribution { get; set; }
        public TopicDistributionType? CreatedByUserMaterialBranchTopicsDistributionType { get; set; }
    }
}
