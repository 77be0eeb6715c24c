/*
 * Extends the short branch row with the topic distribution column, keyed here by Guid, while
 * GeneratedByUserMaterialBranchDto reads that column with string keys.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class CreatedByUserMaterialBranchDto : UserMaterialBranchShortDto
    {
        [Alias("CreatedByUserMaterialBranchTopicsDistribution")]
        public IDictionary<Guid, double> TopicsDistribution { get; set; }
    }
}
