/*
 * Maps a row of the Branches table onto a container-branch shape; OrmLite reads each property by
 * its own name unless an Alias attribute names a different column.
 */
using Calvanex.Domain.Catalogue.Entities;
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class ContainerBranchDto
    {
        public Guid UniqueId { get; set; }
        /// <summary>
        /// These two aliases point the short property names at the longer prefixed column names.
        /// </summary>
        [Alias("UserMaterialBranchCreatorNodeId")]
        public Guid CreatorNodeId { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public MaterialType CatalogueType { get; set; }
        public CourseSource Origin { get; set; }
        public BranchType Type { get; set; }
        public int? ParentId { get; set; }
        [Alias("UserMaterialBranchCategoryId")]
        public int? CategoryId { get; set; }
    }
}
