/*
 * Adds name, category, distribution type, branch type, string-keyed topic distribution, profile
 * and tag to the branch ticket settings.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    public class UpdateUserGeneratedBranchDto : UpdateUserBranchDto
    {
        public string Name { get; set; }
        public int? UserMaterialBranchCategoryId { get; set; }
        public TopicDistributionType? CreatedByUserMaterialBranchTopicsDistributionType { get; set; }
        public MaterialCourseType? CreatedByUserMaterialBranchType { get; set; }
        public IDictionary<string, double> CreatedByUserMaterialBranchTopicsDistribution { get; set; }
        /// <summary>
        /// ProfileId and TagId are non-nullable here, while the insert shape allows a null TagId.
        /// </summary>
        public int ProfileId { get; set; }
        public int TagId { get; set; }
    }
}
