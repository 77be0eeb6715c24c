/*
 * OrmLite row in table GeneratedByUserMaterialPercents holding a percent per material and branch,
 * plus a checksum and a nullable version; MaterialId is indexed and the branch id is a foreign
 * key.
 */
using System;
using ServiceStack.DataAnnotations;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("GeneratedByUserMaterialPercents")]
	public class GeneratedByUserCoursePercent
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[Index]
		public Guid MaterialId { get; set; }

		[ForeignKey(typeof(Branch))]
		public int GeneratedByUserMaterialBranchId { get; set; }

		public double Percent { get; set; }
		public string MaterialCheckSum { get; set; }

		public int? MaterialVersion { get; set; }
	}
}
