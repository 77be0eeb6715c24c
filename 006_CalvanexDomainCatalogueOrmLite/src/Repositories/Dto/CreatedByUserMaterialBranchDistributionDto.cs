/*
 * Reads the topic distribution columns of a Branches row by its integer key;
 * UltraLazyCreatedByUserMaterialBranch loads it with GetById to fill its TopicsDistribution.
 */
using ServiceStack.DataAnnotations;
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class CreatedByUserMaterialBranchDistributionDto
    {
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// The dictionary is keyed by topic Guid and holds a double per topic.
        /// </summary>
        [Alias("CreatedByUserMaterialBranchTopicsDistribution")]
        public IDictionary<Guid, double> TopicsDistribution { get; set; }

        [Alias("CreatedByUserMaterialBranchTopicsDistributionType")]
        public TopicDistributionType? TopicsDistributionType { get; set; }
    }
}
