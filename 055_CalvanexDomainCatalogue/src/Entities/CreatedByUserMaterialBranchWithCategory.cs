/*
 * Abstract base that adds an optional material category and a nullable last-update timestamp to
 * CreatedByUserMaterialBranch.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities {
    public abstract class CreatedByUserMaterialBranchWithCategory : CreatedByUserMaterialBranch {
        public UserMaterialCategory Category { get; set; }
        public DateTime? LastUpdate { get; set; }
    }

}
