/*
 * Builds the rows of a briefing matrix by joining each active, present worker through their
 * profession references to every active briefing assigned to those professions. The result is one
 * value object per worker, profession and briefing combination. Optional filter parts add a
 * login-session join and lists of subdivision or work-shift ids. Columns come back as a single
 * '#*#'-delimited string, read by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedWorkerBriefingRepository : BaseDisconnectedEntityRepository<WorkerBriefingValueObject>, IReadOnlyDisconnectedEntityRepositoryWithParams<WorkerBriefingValueObject, BriefingMatrixViewFilter>
    {
        public DisconnectedWorkerBriefingRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Worker")
        {

        }

        public ICollection<WorkerBriefingValueObject> GetAll(BriefingMatrixViewFilter filter)
        {
            // Columns without COALESCE are parsed by the mapper as always present, and a NULL in
            // any of them would make the whole value NULL. The DISTINCT subquery collapses fully
            // duplicate Briefing___Profession rows so a briefing is not repeated for the same
            // profession.
            string query = $@"
SELECT (
    w.Id || '#*#' ||
    w.Name || '#*#' ||
    w.SecondName || '#*#' ||
    COALESCE(w.ThirdName::text, 'empty') || '#*#' ||
    w.SubdivisionId || '#*#' ||
    w.CreateDate || '#*#' ||
    COALESCE(w.Email::text, 'empty') || '#*#' ||
    b.Id || '#*#' ||
    b.Name || '#*#' ||
    pr.ProfessionId || '#*#' ||
    bp.Period || '#*#' ||
    p.Name || '#*#' ||
    w.IsActive || '#*#' ||
    b.IsActive || '#*#' ||
    b.UniqueId || '#*#' ||
    COALESCE(s.OrderInSubdivisionsStructure::text, 'empty') || '#*#' ||
    COALESCE(p.AlternativeName::text, 'empty') || '#*#' ||
    COALESCE(b.Code::text, 'empty') || '#*#' ||
    COALESCE(s.Name::text, 'empty') || '#*#' ||
    COALESCE(w.Number::text, 'empty') || '#*#' ||
    COALESCE(w.BirthYear::text, 'empty') || '#*#' ||
    COALESCE(w.WorkShiftId::text, 'empty') || '#*#' ||
    COALESCE(b.CustomizableBriefingType::text, 'empty') || '#*#' ||
    COALESCE(b.alternativeName::text, 'empty')
) AS Value
FROM {_table} AS w
INNER JOIN ProfessionReference AS pr ON pr.WorkerId = w.Id
INNER JOIN (SELECT DISTINCT * FROM Briefing___Profession) AS bp ON bp.ProfessionId = pr.ProfessionId
INNER JOIN Briefing AS b ON b.Id = bp.BriefingId
INNER JOIN Profession AS p ON p.Id = bp.ProfessionId
INNER JOIN Subdivision AS s ON s.Id = w.SubdivisionId
";

            // The LoginResult join is added only for a nonzero SessionId. It has to come before
            // WHERE, which is why the session handling is split between this block and the
            // matching AND condition below.
            if (filter != null && filter.SessionId != 0)
            {
                query = $"{query} INNER JOIN LoginResult AS lr ON w.Id = lr.WorkerId";
            }

	        // Inactive briefings, inactive workers and workers flagged as temporarily absent are
	        // excluded whatever the filter holds, including a null filter.
	        query = $"{query} WHERE b.IsActive = true AND w.IsActive = true AND w.IsTemporarilyAbsent = false ";

            if (filter != null && filter.SessionId != 0)
            {
                query = $"{query} AND lr.SessionId = {filter.SessionId}";
            }

            // A null or empty list adds no condition, which avoids an empty IN (). For example,
            // SubdivisionIds {3, 7} gives AND w.SubdivisionId IN (3, 7).
            if (filter?.SubdivisionIds != null && filter.SubdivisionIds.Any())
            {
                query = $"{query} AND w.SubdivisionId IN ({String.Join(", ", filter.SubdivisionIds)})";
            }

            if (filter?.WorkShiftIds != null && filter.WorkShiftIds.Any())
            {
                query = $"{query} AND w.WorkShiftId IN ({String.Join(", ", filter.WorkShiftIds)})";
            }

            return GetAll(query, (properties) =>
            {
                // The briefing type is parsed first because it decides how the period field is
                // read. The 'empty' marker maps to CustomizableBriefingType.None.
                CustomizableBriefingType briefingCustomizableType = properties[22] != "empty"
                    ? (CustomizableBriefingType)Enum.Parse(typeof(CustomizableBriefingType), properties[22])
                    : CustomizableBriefingType.None;

                // Field indexes do not follow property order; for example, the subdivision name is
                // field 18. For Schedule-type briefings, ProfessionPeriod is set to 0 without
                // reading field 10; every other type requires that field to be an integer.
                // Optional text fields become null here, except BriefingCode, which becomes an
                // empty string. A missing order or work shift becomes 0.
                return new WorkerBriefingValueObject()
                {
                    WorkerId = int.Parse(properties[0]),
                    WorkerName = properties[1],
                    WorkerSecondName = properties[2],
                    WorkerThirdName = properties[3] != "empty" ? properties[3] : null,
                    WorkerSubdivisionId = int.Parse(properties[4]),
                    WorkerSubdivisionName = properties[18] != "empty" ? properties[18] : null,
                    WorkerNumber = properties[19] != "empty" ? properties[19] : null,
                    WorkerBirthYear = properties[20] != "empty" ? properties[20] : null,
                    WorkerCreateDate = DateTime.Parse(properties[5]),
                    WorkerEmail = properties[6] != "empty" ? properties[6] : null,
                    BriefingId = int.Parse(properties[7]),
                    BriefingName = properties[8],
                    BriefingAlternativeName = properties[23] != "empty" ? properties[23] : null,
                    BriefingUniqueId = Guid.Parse(properties[14]),
                    ProfessionId = int.Parse(properties[9]),
                    ProfessionPeriod = briefingCustomizableType != CustomizableBriefingType.Schedule
                        ? int.Parse(properties[10])
                        : 0,
                    ProfessionName = properties[11],
                    ProfessionAlternativeName = properties[16] != "empty" ? properties[16] : null,
                    WorkerIsActive = properties[12] == "true",
                    BriefingIsActive = properties[13] == "true",
                    OrderInSubdivisionsStructure = properties[15] != "empty" ? int.Parse(properties[15]) : 0,
                    BriefingCode = properties[17] != "empty" ? properties[17] : string.Empty,
                    WorkerWorkShiftId = properties[21] != "empty" ? int.Parse(properties[21]) : 0,
                    BriefingType = briefingCustomizableType
                };
            });
        }
    }
}
