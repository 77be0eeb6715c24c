/*
 * Reads and writes the Id, Name and ExamArea columns of the Profile table as Profile515 objects
 * through hand-built SQL. It also adds a strategy that folds three exam areas into one for the
 * profile migration.
 */
using System;
using System.Collections.Generic;

using Calvanex.Core;
using Calvanex.Core.Update;
using Calvanex.I18N.Domain;
using Calvanex.Reporting;

using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

using ServiceStack.OrmLite;


namespace Calvanex.UpdatePolicies.From_5_1_3_To_5_1_5
{
	internal class DisconnectedProfile515Repository : BaseDisconnectedEntityRepository<Profile515>, IReadOnlyDisconnectedEntityRepository<Profile515>, IDisconnectedEntityRepositoryWithUpdate<Profile515>
	{
		public DisconnectedProfile515Repository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "Profile")
		{
		}

		public new ICollection<Profile515> GetAll(params object[] @params)
		{
			// Each row comes back as one text value joined with #*#. A NULL ExamArea is sent as
			// the word empty, so all three parts stay in their positions.
			var sql = $@"SELECT (Id || '#*#' || Name || '#*#' || COALESCE(ExamArea::text, 'empty')) AS Value FROM {_table}";

			return GetAll(sql, properties => new Profile515
			{
				Id = int.Parse(properties[0]),
				Name = properties[1],
				ExamArea = properties[2] != "empty" ? properties[2] : null
			});
		}

		public void Update(params Profile515[] entities)
		{
			// Single quotes are doubled inside the literals, so a Name of Lab's is written as
			// 'Lab''s'. A blank ExamArea is written as NULL.
			ExecuteBatch(entities, 10, e => $"UPDATE {_table} SET Name = '{e.Name?.Replace("'", "''")}', ExamArea = {(!string.IsNullOrWhiteSpace(e.ExamArea) ? "'" + e.ExamArea.Replace("'", "''") + "'" : "NULL")} WHERE Id = {e.Id}");
		}
	}

	public class MergeThreeExamAreasStrategy : MergeTwoExamAreasStrategy
	{
		private readonly string _areaToMerge3;

		public MergeThreeExamAreasStrategy(string areaToMerge1, string areaToMerge2, string areaToMerge3, string newArea)
			: base(areaToMerge1, areaToMerge2, newArea)
		{
			_areaToMerge3 = areaToMerge3.Trim();
		}

		protected override bool IsAreaNotToMerge(string area)
		{
			// An area is left alone only when it matches none of the three merged areas.
			return base.IsAreaNotToMerge(area) && area != _areaToMerge3;
		}
	}
}
