using System;
using System.Collections.Generic;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	/// <summary>
	/// A node of the catalogue tree (missing from the checkout; columns from the catalogue manager,
	/// the branch repositories' SQL and the DTOs mapped to "Branches"). One table for every
	/// BranchType: container branches, material branches and the user-made branches, whose own
	/// columns carry their kind in the name (UserMaterialBranch*, CreatedByUserMaterialBranch*,
	/// GeneratedFromNormativesUserMaterialBranch*).
	/// </summary>
	[Alias("Branches")]
	public class Branch
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[Index]
		public Guid UniqueId { get; set; }

		public string Name { get; set; }

		public int? ParentId { get; set; }

		public int Order { get; set; }

		public BranchType Type { get; set; }

		public MaterialType CatalogueType { get; set; }

		public CourseSource Origin { get; set; }

		public string MaterialBranchCode { get; set; }

		public string MaterialBranchArea { get; set; }

		public int? TagId { get; set; }

		public int? CourseTicketsCount { get; set; }

		public int? CourseQuestionsCount { get; set; }

		public bool? CourseHasScorms { get; set; }

		public bool? CourseHasDocuments { get; set; }

		public Guid? UserMaterialBranchCreatorNodeId { get; set; }

		public int? UserMaterialBranchCategoryId { get; set; }

		public bool? UserMaterialBranchIsSharedGlobally { get; set; }

		public int? UserMaterialBranchQuestionsInTicket { get; set; }

		public int? UserMaterialBranchAllowedMistakesCount { get; set; }

		public int? UserMaterialBranchTicketsAmount { get; set; }

		public int? UserMaterialBranchGeneratedVersionsCount { get; set; }

		public MaterialCourseType? CreatedByUserMaterialBranchType { get; set; }

		public IDictionary<string, double> CreatedByUserMaterialBranchTopicsDistribution { get; set; }

		public TopicDistributionType? CreatedByUserMaterialBranchTopicsDistributionType { get; set; }

		public int? GeneratedFromNormativesUserMaterialBranchProfessionId { get; set; }

		public int? GeneratedFromNormativesUserMaterialBranchExcerptId { get; set; }

		/// <summary>
		/// When a user-made branch was last changed (the user branch repositories write it, the
		/// generated tests' SQL compares it).
		/// </summary>
		public DateTime? LastUpdate { get; set; }

		/// <summary>
		/// The issue date of the material of a personal branch, written when the material is turned on.
		/// </summary>
		public DateTime? DateIssued { get; set; }
	}
}
