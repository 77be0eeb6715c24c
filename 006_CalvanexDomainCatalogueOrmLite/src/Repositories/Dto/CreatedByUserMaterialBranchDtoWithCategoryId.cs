/*
 * Adds CategoryId and a Guid-keyed TopicsDistribution, aliased onto the same columns the base
 * class also exposes as UserMaterialBranchCategoryId and
 * CreatedByUserMaterialBranchTopicsDistribution.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class CreatedByUserMaterialBranchDtoWithCategoryId : UserMaterialBranchInsertDtoWithCategoryId
    {
        [Alias("UserMaterialBranchCategoryId")]
        public int? CategoryId { get; set; }

        [Alias("CreatedByUserMaterialBranchTopicsDistribution")]
        public IDictionary<Guid, double> TopicsDistribution { get; set; }
    }
}
