/*
 * Lists active workers who have briefing test results, with their subdivision, active profession
 * name and optional work shift. The list can be narrowed by test result ids and briefing types.
 * The query starts from BriefingTestResult and joins Worker, Subdivision and Profession, so a
 * worker appears once per matching test result and profession pair. Extra conditions are collected
 * first and appended after the fixed WHERE clauses.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

using Calvanex.Briefing.Domain;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories.Params;

using System.Collections.Generic;

using Calvanex.I18N;

namespace Calvanex.Briefing.Domain.Repositories
{
	public class DisconnectedWorkerProfessionRepository : BaseDisconnectedEntityRepository<WorkerProfession>, IReadOnlyDisconnectedEntityRepositoryWithParams<WorkerProfession, WorkerProfessionParams>
	{
		public DisconnectedWorkerProfessionRepository(INativeDbConnection nativeDbConnection)
			: base(nativeDbConnection, "BriefingTestResult")
		{

		}

		public ICollection<WorkerProfession> GetAll(WorkerProfessionParams @params)
		{
			// Each entry begins with AND so it can follow the fixed conditions directly. With no
			// entries, the join adds nothing to the query.
			var collectionWhereParams = new Collection<string>();

			// A null or empty Ids array adds no id condition. For example, Ids {4, 9} gives AND
			// btr.Id IN (4, 9).
			if ((@params.Ids != null) && (@params.Ids.Length != 0))
			{
				collectionWhereParams.Add(
					$"AND btr.Id IN ({string.Join(", ", @params.Ids.Select(i => string.Join(",", i)))})");
			}

			// Briefing types are written as quoted enum names, because the comparison is against
			// the name text, not the numeric value. Two values yield a clause of the form
			// IN('name1', 'name2').
			if ((@params.BriefingType != null) && (@params.BriefingType.Length != 0))
			{
				collectionWhereParams.Add($"AND btr.BriefingType IN({string.Join(", ",@params.BriefingType.Select(b => $"'{Enum.GetName(typeof(BriefingType), b)}'"))})");
			}

			string query = $@"
SELECT (
    w.Id || '#*#' ||
    COALESCE(w.Guid::text, 'empty') || '#*#' ||
    COALESCE(w.CreateDate::text, 'empty') || '#*#' ||
    COALESCE(w.Name::text, 'empty') || '#*#' ||
    COALESCE(w.SecondName::text, 'empty') || '#*#' ||
    COALESCE(w.ThirdName::text, 'empty') || '#*#' ||
    COALESCE(w.BirthYear::text, 'empty') || '#*#' ||
    COALESCE(w.Number::text, 'empty') || '#*#' ||
    COALESCE(w.IsActive::text, 'empty') || '#*#' ||
    COALESCE(s.Id::text, 'empty') || '#*#' ||
    COALESCE(s.Name::text, 'empty') || '#*#' ||
    COALESCE(s.OrderInSubdivisionsStructure::text, 'empty') || '#*#' ||
    COALESCE(p.Name::text, 'empty') || '#*#' ||
    COALESCE(w.WorkShiftId::text, 'empty')
) AS Value 
FROM {_table} btr
INNER JOIN Worker w ON btr.WorkerId = w.Id
INNER JOIN Subdivision s ON w.SubdivisionId = s.Id
INNER JOIN ProfessionReference pr ON pr.WorkerId = w.Id
INNER JOIN Profession p ON pr.ProfessionId = p.Id    
WHERE w.IsActive = true AND p.IsActive = true {string.Join(" ", collectionWhereParams)}
";
			// Subdivision Id and order are parsed without an 'empty' check, so those fields must
			// hold numbers. WorkShift is created with only its Id when one is present and left
			// null otherwise. Missing text fields become empty strings, a missing Guid or date
			// becomes its default value, and a missing BirthYear becomes 0.
			return GetAll(query, (properties) => new WorkerProfession()
			{
				Worker = new Entities.Worker()
				{
					Id = int.Parse(properties[0]),
					Guid = properties[1] != "empty" ? Guid.Parse(properties[1]) : new Guid(),
					CreateDate = properties[2] != "empty" ? DateTime.Parse(properties[2]) : new DateTime(),
					Name = properties[3] != "empty" ? properties[3] : string.Empty,
					SecondName = properties[4] != "empty" ? properties[4] : string.Empty,
					ThirdName = properties[5] != "empty" ? properties[5] : string.Empty,
					BirthYear = properties[6] != "empty" ? int.Parse(properties[6]) : 0,
					Number = properties[7] != "empty" ? properties[7] : string.Empty,
					IsActive = (properties[8] != "empty") && (properties[8] == "true"),
					Subdivision = new Entities.Subdivision()
					{
						Id = int.Parse(properties[9]),
						Name = properties[10] != "empty" ? properties[10] : string.Empty,
						OrderInSubdivisionsStructure = int.Parse(properties[11])
					},
					WorkShift = properties[13] != "empty" ? new WorkShift()
					{
						Id = int.Parse(properties[13])
					} : null
				},
				ProfessionName = properties[12] != "empty" ? properties[12] : string.Empty
			});
		}
	}
}
