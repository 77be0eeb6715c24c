/*
 * Adds key, version and Guid to the file-name projection of Materials.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Materials")]
    public class GetUserCourseFileNameAndVersionDto : GetUserCourseFileNameDto
    {
        public int Id { get; set; }
        public int Version { get; set; }
        public Guid UniqueId { get; set; }

        /// <summary>
        /// Ignore keeps IsActive off every column, so it stays false unless code sets it.
        /// </summary>
        [Ignore]
        public bool IsActive { get; set; }
    }
}
