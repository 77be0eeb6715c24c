/*
 * OrmLite row stored in table Branches, keyed by an auto-increment Id, with an indexed UniqueId
 * and a nullable count.
 */
using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Schema
{
	[Alias("Branches")]
	public class FlattenedBranch
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }

		[Index]
		public Guid UniqueId { get; set; }

		public int? UserMaterialBranchGeneratedVersionsCount { get; set; }
	}
}
