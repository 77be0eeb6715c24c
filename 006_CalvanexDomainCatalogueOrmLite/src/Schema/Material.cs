using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	/// <summary>
	/// One version of a material (course, normative, training, ...) in the catalogue (missing from the
	/// checkout; columns from the catalogue manager, the repositories' SQL and the DTOs mapped to
	/// "Materials"). MaterialId is the material's unique id shared by its versions; the Course* and
	/// Normative* counters are set only for that kind.
	/// </summary>
	[Alias("Materials")]
	public class Material
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[Index]
		public Guid MaterialId { get; set; }

		public MaterialType MaterialType { get; set; }

		public int Version { get; set; }

		public string Checksum { get; set; }

		public DateTime DateIssued { get; set; }

		public DateTime UploadDate { get; set; }

		public string Code { get; set; }

		public string Name { get; set; }

		public CourseSource CourseSource { get; set; }

		public int ActivationNumber { get; set; }

		[Index(Unique = true)]
		public string FileName { get; set; }

		public int? CourseQuestionsCount { get; set; }

		public int? CourseTicketsCount { get; set; }

		public bool? CourseHasScorms { get; set; }

		public bool? CourseHasDocuments { get; set; }

		public bool? CourseHasMultimedia { get; set; }

		public bool IsQuestionnaire { get; set; }

		public int? NormativeItemsCount { get; set; }

		public int? NormativeQuestionsCount { get; set; }

		public Guid? UserCourseCreatorNodeId { get; set; }
	}
}
