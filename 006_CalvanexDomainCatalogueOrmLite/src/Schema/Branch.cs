using System;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
    /// <summary>
    /// One row for every branch kind (Type): commercial material branches, branches users created
    /// or generated (UserMaterialBranch* / CreatedByUserMaterialBranch* columns), branches generated
    /// from normatives (GeneratedFromNormatives* columns) and container branches (ParentId).
    /// </summary>
    [Alias("Branches")]
    public class Branch
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [Index]
        public Guid UniqueId { get; set; }

        public string Name { get; set; }

        public int Order { get; set; }

        public MaterialType CatalogueType { get; set; }

        public CourseSource Origin { get; set; }

        public BranchType Type { get; set; }

        public int? ParentId { get; set; }

        public int? TagId { get; set; }

        public int? ProfileId { get; set; }

        public string MaterialBranchCode { get; set; }

        public string MaterialBranchArea { get; set; }

        public Guid? UserMaterialBranchCreatorNodeId { get; set; }

        public int? UserMaterialBranchCategoryId { get; set; }

        public bool? UserMaterialBranchIsSharedGlobally { get; set; }

        public int? UserMaterialBranchTicketsAmount { get; set; }

        public int? UserMaterialBranchQuestionsInTicket { get; set; }

        public int? UserMaterialBranchAllowedMistakesCount { get; set; }

        public int? UserMaterialBranchGeneratedVersionsCount { get; set; }

        public MaterialCourseType? CreatedByUserMaterialBranchType { get; set; }

        public IDictionary<Guid, double> CreatedByUserMaterialBranchTopicsDistribution { get; set; }

        public TopicDistributionType? CreatedByUserMaterialBranchTopicsDistributionType { get; set; }

        public int? GeneratedFromNormativesUserMaterialBranchProfessionId { get; set; }

        public int? GeneratedFromNormativesUserMaterialBranchExcerptId { get; set; }

        public DateTime? LastUpdate { get; set; }
    }
}
