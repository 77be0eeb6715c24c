/*
 * Extends the branch insert shape with an optional category id, last update time, string-keyed
 * topic distribution, profile and optional tag; UltraLazyCreatedByUserMaterialBranch is built from
 * this type.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class UserMaterialBranchInsertDtoWithCategoryId : UserMaterialBranchInsertDto
    {
        public int? UserMaterialBranchCategoryId { get; set; }

        [Alias("LastUpdate")]
        public DateTime? LastUpdate { get; set; }

        public IDictionary<string, double> CreatedByUserMaterialBranchTopicsDistribution { get; set; }
        public int ProfileId { get; set; }
        public int? TagId { get; set; }
    }
}
