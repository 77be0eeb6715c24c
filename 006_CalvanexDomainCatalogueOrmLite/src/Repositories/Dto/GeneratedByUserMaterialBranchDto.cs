/*
 * Extends the short branch row with generation-related columns: ticket count, category,
 * string-keyed topic distribution, profile, tag, source name, status and file name.
 */
using ServiceStack.DataAnnotations;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class GeneratedByUserMaterialBranchDto : UserMaterialBranchShortDto
    {
        /// <summary>
        /// Reads the CourseTicketsCount column as nullable, so a row without a count maps to null.
        /// </summary>
        [Alias("CourseTicketsCount")]
        public int? CurrentTicketsCount { get; set; }

        [Alias("UserMaterialBranchCategoryId")]
        public int? CategoryId { get; set; }

        [Alias("CreatedByUserMaterialBranchTopicsDistribution")]
        public IDictionary<string, double> TopicsDistribution { get; set; }

        public int? ProfileId { get; set; }
        public int? TagId { get; set; }
        public string SourceName { get; set; }
        public int Status { get; set; }
        public string FileName { get; set; }
    }
}
