/*
 * OrmLite row recording one update event with a timestamp and an UpdateType. The remaining columns
 * are grouped by name prefix and are mostly nullable, so one table holds rows whose groups are
 * filled or left empty.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("UpdateEvents")]
	public class UpdateEvent
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public DateTime EventTimestamp { get; set; }
		public UpdateType UpdateType { get; set; }

		public int? DatabaseSchemaUpdateEventCatalogueSchemaVersion { get; set; }
		public int? DatabaseSchemaUpdateEventExamSchemaVersion { get; set; }

		public string SoftwareUpdateEventVersionName { get; set; }
		public int? SoftwareUpdateEventBuildNumber { get; set; }

		public MaterialType? CatalogueUpdateEventCatalogueType { get; set; }
		public string CatalogueUpdateEventCatalogueHash { get; set; }
		public DateTime? CatalogueUpdateEventCatalogueTimestamp { get; set; }

		public int? ExcerptUpdateEventGeneratedFromNormativesMaterialBranchId { get; set; }
		public string ExcerptUpdateEventGeneratedFromNormativesMaterialBranchName { get; set; }
		public int? ExcerptUpdateEventExcerptId { get; set; }
		public string ExcerptUpdateEventExcerptName { get; set; }

		public MaterialUpdateType? MaterialsUpdateEventMaterialUpdateType { get; set; }

		/// <summary>
		/// Nullable foreign key to Material; rows without a material leave it null.
		/// </summary>
		[ForeignKey(typeof(Material))]
		public int? MaterialsUpdateEventMaterialId { get; set; }
	}
}
