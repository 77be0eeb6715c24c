/*
 * Loads profile results for a listing that also reports a proctoring outcome, replacing the base
 * repository's GetAll with one aggregated query. The query joins each result to its cached
 * employee, profile and placement and to its attempts through profileresultattempts. It groups per
 * result and derives a proctoring status and a score string from the result's own flag and its
 * attempts. An optional DisconnectedProfileResultSchemaFilter in @params drives the WHERE, ORDER
 * BY and paging clauses. Each row is then mapped by column index into a ProfileResultSchema with
 * nested employee, placement and profile objects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedProfileResultSchemaRepositoryWithProctoring : 
        DisconnectedProfileResultSchemaRepository
    {
        public DisconnectedProfileResultSchemaRepositoryWithProctoring(INativeDbConnection nativeDbConnection) : 
            base(nativeDbConnection)
        {
        }

        public override ICollection<ProfileResultSchema> GetAll(params object[] @params)
        {
            // The attempts join keeps only attempts whose proctoringstatus is set. The status CASE
            // works in two branches. If the result has its own notapprovedbyproctoring flag, the
            // status is FALSE when that flag is true or any attempt failed, and TRUE otherwise.
            // Without the flag, the status is TRUE only when some attempts exist and none failed,
            // and NULL when there are none. The score is the stored attemptsscores if set, else a
            // comma list of attempt scores, or '' when neither the flag nor any attempt exists.
            var query = $@"
SELECT 
    pr.Id,
    ce.Surname,
    ce.Name,
    ce.ThirdName,
    ce.Positions,
    cp.AlternativeName,
    cp.Name,
    DatePassed,
    PreviousDate,
    COALESCE(cp.isPreliminaryExamRequired, FALSE),
    cpl.Name,
    pr.ConcreteEmployeeId,
    pr.ProtocolNumber,
    ce.snils,
    ce.birthday,
    ce.citizenship,
    ce.identificationnumber,
    ce.additionalproperty_0,
    ce.additionalproperty_1,
    ce.additionalproperty_2,
    ce.additionalproperty_3,
    ce.additionalproperty_4,
	CASE 
		WHEN pr.notapprovedbyproctoring IS NOT NULL THEN
			 CASE
			 	WHEN (pr.notapprovedbyproctoring = TRUE OR (count(*) filter (where a.proctoringstatus = FALSE) > 0)) THEN FALSE
			 	ELSE TRUE
			 END
		ELSE
            CASE 
				WHEN (count(*) filter (where a.proctoringstatus IS NOT NULL) > 0)
                    THEN (count(*) filter (where a.proctoringstatus = FALSE) = 0)
				ELSE NULL
			END
	END AS proctoringStatus,
	CASE 
		WHEN (pr.notapprovedbyproctoring IS NOT NULL OR (count(*) filter (where a.proctoringstatus IS NOT NULL) > 0)) THEN
			 CASE
			 	WHEN pr.attemptsscores IS NOT NULL THEN pr.attemptsscores::text
			 	ELSE STRING_AGG(a.proctoringscore::text, ',')
			 END
		ELSE ''
	END AS proctoringScore
FROM {_table} AS pr 
INNER JOIN CachedEmployees AS ce ON ce.Id = pr.EmployeeId 
INNER JOIN CachedProfiles AS cp ON cp.Id = pr.ProfileId
LEFT JOIN CachedPlacements AS cpl ON ce.PlacementId = cpl.Id
LEFT JOIN Profile AS p ON p.Name = cp.Name
LEFT JOIN profileresultattempts AS pa ON pa.profileresultschemaid = pr.id 
LEFT JOIN attempts AS a ON a.id = pa.examattemptschemaid AND a.proctoringstatus IS NOT NULL
";
            
            // Grouping per result row makes the count filters and STRING_AGG aggregate over that
            // result's attempts only. The final text must keep the order WHERE, GROUP BY, ORDER
            // BY, then paging.
            var groupByClause = "GROUP BY pr.id, ce.id, cp.id, cpl.id";

            // With no filter, no paging clause is added, and the order helper receives a null
            // column and false.
            var filter = TryGetDisorderedParamOrDefault<DisconnectedProfileResultSchemaFilter>(@params);
            
            var range = string.Empty;
            
            if (filter != null)
            {
                // RangeBegin and RangeEnd are treated as 1-based and inclusive. RangeBegin 11 with
                // RangeEnd 20 gives OFFSET 10 and FETCH NEXT 10. RangeBegin 0 with RangeEnd 5
                // gives OFFSET 0 and FETCH NEXT 6. A RangeEnd of 0 fetches no rows.
                range = $"OFFSET {(filter.RangeBegin > 0 ? filter.RangeBegin - 1 : 0)} ROWS FETCH NEXT {(filter.RangeEnd > 0 ? filter.RangeEnd - filter.RangeBegin + 1 : 0)} ROWS ONLY";
            }
            
            // The reader indexes follow the SELECT order. Column 9 is read without a null check
            // because COALESCE makes it never null, and column 11 is read as a Guid directly.
            // NotApprovedByProctoring is the inverse of proctoringStatus at index 22: TRUE becomes
            // false, FALSE becomes true, and NULL stays null.
            return _nativeDbConnection
                .GetList<ProfileResultSchema>($"{query} {MakeWhereClause(filter)} {groupByClause} {MakeOrderByClause(filter?.SortColumn, filter != null && filter.SortAsc)} {range}",
                    (reader) => new ProfileResultSchema
                    {
                        Id = reader.GetInt32(0),
                        DatePassed = !reader.IsDBNull(7) ? reader.GetDateTime(7) : null as DateTime?,
                        PreviousDate = !reader.IsDBNull(8) ? reader.GetDateTime(8) : null as DateTime?,
                        EmployeeMapped = new CachedEmployeeSchema
                        {
                            Surname = !reader.IsDBNull(1) ? reader.GetString(1) : string.Empty,
                            Name = !reader.IsDBNull(2) ? reader.GetString(2) : string.Empty,
                            ThirdName = !reader.IsDBNull(3) ? reader.GetString(3) : string.Empty,
                            Positions = !reader.IsDBNull(4) ? reader.GetString(4) : string.Empty,
                            PlacementMapped = new CachedPlacementSchema
                            {
                                Name = !reader.IsDBNull(10) ? reader.GetString(10) : string.Empty
                            },
                            Snils = !reader.IsDBNull(13) ? reader.GetString(13) : string.Empty,
                            Birthday = !reader.IsDBNull(14) ? reader.GetDateTime(14) : null as DateTime?,
                            Citizenship = !reader.IsDBNull(15) ? reader.GetString(15) : string.Empty,
                            IdentificationNumber = !reader.IsDBNull(16) ? reader.GetString(16) : string.Empty,
                            AdditionalProperty_0 = !reader.IsDBNull(17) ? reader.GetString(17) : string.Empty,
                            AdditionalProperty_1 = !reader.IsDBNull(18) ? reader.GetString(18) : string.Empty,
                            AdditionalProperty_2 = !reader.IsDBNull(19) ? reader.GetString(19) : string.Empty,
                            AdditionalProperty_3 = !reader.IsDBNull(20) ? reader.GetString(20) : string.Empty,
                            AdditionalProperty_4 = !reader.IsDBNull(21) ? reader.GetString(21) : string.Empty
                        },
                        ProfileMapped = new CachedProfileSchema
                        {
                            Name = !reader.IsDBNull(6) ? reader.GetString(6) : string.Empty,
                            AlternativeName = !reader.IsDBNull(5) ? reader.GetString(5) : string.Empty,
                            IsPreliminaryExamRequired = reader.GetBoolean(9)
                        },
                        ConcreteEmployeeId = reader.GetGuid(11),
                        ProtocolNumber = !reader.IsDBNull(12) ? reader.GetString(12) : string.Empty,
                        NotApprovedByProctoring = !reader.IsDBNull(22) ? !reader.GetBoolean(22) : null as bool?,
                        AttemptsScores = GetStringOrEmpty(reader, 23)
                    }).ToList();
        }
    }
}
