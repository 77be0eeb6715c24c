/*
 * Reads and inserts cached employees in the CachedEmployees table. GetAll builds one query from
 * optional arguments that it recognises by type: a collection of Employee objects supplying
 * surnames, a CachedEmployeeNamesFilter, and a company lookup map. Each employee's positions are
 * aggregated into the same row, and the concatenated text is parsed back into CachedEmployeeSchema
 * with its company and position list attached. Insert binds every column as a parameter and writes
 * the generated key onto each entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedCachedEmployeeRepository : BaseReadDisconnectedEntityRepositoryWithParams<CachedEmployeeSchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedEmployeeSchema>
    {
        public DisconnectedCachedEmployeeRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedEmployees")
        {
        }

        public override ICollection<CachedEmployeeSchema> GetAll(params object[] @params)
        {
            string whereSection = string.Empty;

            string joinEmployeeSection = string.Empty;

            foreach (var param in @params)
            {
                // Only a non-empty Employee collection counts. whereSection is assigned, not
                // appended, so the last such argument wins. The clause starts with AND because it
                // follows the fixed WHERE IsAnonymous = false.
                if (!(param is ICollection<Employee> surnames) || surnames.Count <= 0)
                {
                    continue;
                }

                whereSection =
                    $"AND Surname IN ({string.Join(", ", surnames.Select(e => $"'{EscapeLiteral(e.Surname)}'"))})";
            }

            // The filter is looked up among the arguments by type. A null result means no name or
            // group filtering, and the surname clause is kept as it is.
            var employeesFilter = TryGetDisorderedParamOrDefault<CachedEmployeeNamesFilter>(@params);
            if (employeesFilter != null)
            {
                if (!string.IsNullOrEmpty(employeesFilter.NameSearch))
                {
                    // CONCAT_WS joins surname, name and third name with spaces. NULLIF turns an
                    // empty third name into NULL, which CONCAT_WS skips, so surname S and name N
                    // with no third name give 'S N', not 'S N '. The search text is the pattern
                    // itself.
                    whereSection += $" AND CONCAT_WS(' ', ce.surname, ce.name, NULLIF(ce.thirdname, '')) ILIKE '{EscapeLiteral(employeesFilter.NameSearch)}'";
                }
                if (employeesFilter.AllowedGroupIds != null && employeesFilter.AllowedGroupIds.Any())
                {
                    // Keeps only employees with at least one attempt whose concrete employee
                    // belongs to an allowed group. DISTINCT in the subquery stops an employee with
                    // many attempts from repeating rows. The group ids are joined without quotes.
                    joinEmployeeSection = $@" JOIN (SELECT DISTINCT a.employeeid FROM attempts a JOIN employee e ON a.concreteemployeeid = e.id WHERE e.groupid IN ({string.Join(", ", employeesFilter.AllowedGroupIds)})) ee ON ee.employeeid = ce.id ";
                }
            }

            // Every nullable column is COALESCEd to 'empty' so a NULL cannot blank the whole
            // concatenation, and the 18 parts must stay in this order for the index-based parser.
            // GROUP BY ce.Id lets STRING_AGG fold all of an employee's positions into the last
            // part: name and group chain are joined by '#-#', and positions by '^-^'. With no
            // positions, the aggregate is NULL and becomes 'empty'. Anonymous employees are always
            // excluded.
            var query = $@"
SELECT (
ce.Id || '#*#' || 
ce.Name || '#*#' || 
Surname || '#*#' ||
IsAnonymous || '#*#' || 
COALESCE(ThirdName::text, 'empty') || '#*#' || 
COALESCE(Number::text, 'empty') || '#*#' || 
COALESCE(Positions::text, 'empty') || '#*#' || 
COALESCE(CompanyId::text, 'empty') || '#*#' ||
COALESCE(Snils::text, 'empty') || '#*#' ||
COALESCE(Birthday::text, 'empty') || '#*#' ||
COALESCE(Citizenship::text, 'empty') || '#*#' ||
COALESCE(IdentificationNumber::text, 'empty') || '#*#' ||
COALESCE(AdditionalProperty_0::text, 'empty') || '#*#' ||
COALESCE(AdditionalProperty_1::text, 'empty') || '#*#' ||
COALESCE(AdditionalProperty_2::text, 'empty') || '#*#' ||
COALESCE(AdditionalProperty_3::text, 'empty') || '#*#' ||
COALESCE(AdditionalProperty_4::text, 'empty') || '#*#' ||
COALESCE(STRING_AGG(cep.name || '#-#' || COALESCE(cep.groupchain, ''), '^-^')::text, 'empty')
) AS Value
FROM {_table} ce
LEFT OUTER JOIN cachedemployeecachedemployeepositions cecp
    ON ce.Id = cecp.employeeid
LEFT OUTER JOIN cachedemployeepositions cep
    ON cecp.positionsid = cep.id
{joinEmployeeSection}
WHERE IsAnonymous = false {whereSection}
GROUP BY ce.Id";

            // The company map is optional; without it, CompanyMapped stays null even when
            // CompanyId is set. With it, the map must hold every referenced id, because the
            // indexer throws KeyNotFoundException for a missing key.
            var companies = TryGetDisorderedParamOrDefault<Dictionary<int, CachedCompanySchema>>(@params);
            return _nativeDbConnection.GetList(query)
                .Select(e =>
                {
                    var p = SplitEntityOnProperties(e);

                    CachedCompanySchema company = null;
                    if (companies != null && p[7] != "empty")
                    {
                        var companyId = int.Parse(p[7]);
                        company = companies[companyId];
                    }

                    // A missing ThirdName, Number or Positions becomes an empty string, while the
                    // other optional fields become null.
                    var empSchema = new CachedEmployeeSchema()
                    {
                        Id = int.Parse(p[0]),
                        Name = p[1],
                        Surname = p[2],
                        IsAnonymous = p[3] == "true",
                        ThirdName = p[4] != "empty" ? p[4] : string.Empty,
                        Number = p[5] != "empty" ? p[5] : string.Empty,
                        Positions = p[6] != "empty" ? p[6] : string.Empty,
                        CompanyMapped = company,
                        Snils = p[8] != "empty" ? p[8] : null,
                        Birthday = p[9] != "empty" ? DateTime.Parse(p[9]) : (DateTime?)null,
                        Citizenship = p[10] != "empty" ? p[10] : null,
                        IdentificationNumber = p[11] != "empty" ? p[11] : null,
                        AdditionalProperty_0 = p[12] != "empty" ? p[12] : null,
                        AdditionalProperty_1 = p[13] != "empty" ? p[13] : null,
                        AdditionalProperty_2 = p[14] != "empty" ? p[14] : null,
                        AdditionalProperty_3 = p[15] != "empty" ? p[15] : null,
                        AdditionalProperty_4 = p[16] != "empty" ? p[16] : null
                    };
                    // For example, 'Engineer#-#1.2^-^Clerk#-#' yields two positions: Engineer with
                    // GroupChain '1.2', and Clerk with an empty GroupChain. These positions carry
                    // no Id.
                    var positionChunk = p[17];
                    if (positionChunk != "empty")
                    {
                        foreach (var position in positionChunk.Split("^-^"))
                        {
                            var posProperties = position.Split("#-#");
                            empSchema.PositionsListMapped.Add(
                                new CachedEmployeePositionSchema()
                                {
                                    Name = posProperties[0],
                                    GroupChain = posProperties.Count() > 1 ? posProperties[1] : string.Empty
                                });
                        }
                    }
                    return empSchema;
                }).ToList();
        }

        public void Insert(params CachedEmployeeSchema[] entities)
        {
            var query = $@"
INSERT INTO {_table} (Name, Surname, IsAnonymous, ThirdName, Number, Positions, CompanyId, PlacementId, Snils, Birthday, Citizenship, IdentificationNumber, AdditionalProperty_0, AdditionalProperty_1, AdditionalProperty_2, AdditionalProperty_3, AdditionalProperty_4) 
VALUES (@name, @surname, @isanonymous, @thirdname, @number, @positions, @companyid, @placementid, @snils, @birthday, @citizenship, @identificationnumber, @additionalproperty_0, @additionalproperty_1, @additionalproperty_2, @additionalproperty_3, @additionalproperty_4) 
RETURNING id;";

            foreach (var entity in entities)
            {
                // CompanyMapped and PlacementMapped contribute only their Id, or null when they
                // are absent. The other values are passed as they are, so an empty string stays
                // distinct from null.
                var arguments = new Dictionary<string, object>
                {
                    {"@name", entity.Name},
                    {"@surname", entity.Surname},
                    {"@isanonymous", entity.IsAnonymous},
                    {"@thirdname", entity.ThirdName},
                    {"@number", entity.Number},
                    {"@positions", entity.Positions},
                    {"@companyid", entity.CompanyMapped?.Id},
                    {"@placementid", entity.PlacementMapped?.Id},
                    {"@snils", entity.Snils},
                    {"@birthday", entity.Birthday},
                    {"@citizenship", entity.Citizenship},
                    {"@identificationnumber", entity.IdentificationNumber},
                    {"@additionalproperty_0", entity.AdditionalProperty_0},
                    {"@additionalproperty_1", entity.AdditionalProperty_1},
                    {"@additionalproperty_2", entity.AdditionalProperty_2},
                    {"@additionalproperty_3", entity.AdditionalProperty_3},
                    {"@additionalproperty_4", entity.AdditionalProperty_4},
                };

                entity.Id = _nativeDbConnection.UniqueResult(query, arguments);
            }
        }

        /// <summary>
        /// Doubles single quotes for use inside quoted SQL literals; a null value stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
