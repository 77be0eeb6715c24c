/*
 * Lists distinct protocol numbers from undeleted exam attempts, highest first by their first
 * number, optionally narrowed to groups or study flows, a case-insensitive substring and a row
 * limit. GetAll assembles the SQL text from those options and reads the single returned column.
 */
using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    /// <summary>
    /// GroupIds takes precedence, so StudyFlowIds is used only when GroupIds is null or empty; a
    /// Take of zero or less means no LIMIT.
    /// </summary>
    public class ProtocolNumbersRepositoryByGroupsParams
    {
        public ICollection<int> GroupIds { get; set; }
        public ICollection<Guid> StudyFlowIds { get; set; }
        public string Filter { get; set; }
        public int Take { get; set; }
    }

    public class DisconnectedProtocolNumbersRepositoryByGroups : 
        BaseDisconnectedEntityRepository<ExamAttemptSchema>, IReadOnlyDisconnectedEntityRepositoryWithParams<ExamAttemptSchema, ProtocolNumbersRepositoryByGroupsParams>
    {
        public DisconnectedProtocolNumbersRepositoryByGroups(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Attempts")
        {
        }

        public ICollection<ExamAttemptSchema> GetAll(ProtocolNumbersRepositoryByGroupsParams @params)
        {
            var queryParams = new Dictionary<string, object>();
            // Only the filter text is bound as a parameter; group and study flow ids are written
            // directly into the SQL text.
            var hasFilter = !string.IsNullOrWhiteSpace(@params.Filter);

            if (hasFilter)
            {
                queryParams.Add("@filter", @params.Filter);
            }

            // Column r pads the first digit run to eight digits so that text order follows numeric
            // order: "9/A" becomes "00000009/A" and sorts below "12/A", which becomes
            // "00000012/A".
            var query = $@"WITH protocolnumbers AS (
SELECT DISTINCT att.lastprotocolnumber,
    regexp_replace(regexp_replace(att.lastprotocolnumber, '(\d+)', '00000000\1'), '0*(\d{{8}})', '\1' ) r
FROM {_table} att
JOIN CachedEmployees cemp ON cemp.id = att.employeeid 
LEFT JOIN CachedGroups cg ON cg.id = att.groupid
WHERE
    NOT att.isdeleted = TRUE
    AND att.lastprotocolnumber IS NOT NULL
        { (@params.GroupIds?.Any() != true ? (@params.StudyFlowIds?.Any() == true ? " AND att.ConcreteEmployeeId IN (SELECT e.Id\r\n            FROM Employee e\r\n            JOIN studyflow___employee sfe ON e.id = sfe.employeeid\r\n            WHERE e.IsActive = TRUE AND sfe.studyflowid IN ('" + string.Join("', '", @params.StudyFlowIds) + "'))" : string.Empty) : " AND cg.Id IS NOT NULL AND att.ConcreteEmployeeId IN (\r\n                SELECT Id FROM Employee WHERE IsActive = TRUE AND GroupId IN (" + string.Join(", ", @params.GroupIds) + "))") }
        { (hasFilter ? " AND lower(att.lastprotocolnumber) LIKE '%' || lower(@filter) || '%'" : string.Empty) }
ORDER BY r DESC
{ (@params.Take > 0 ? string.Format(" LIMIT {0}", @params.Take) : string.Empty) }
)
SELECT lastprotocolnumber FROM protocolnumbers;";

            // Without a filter, the overload that takes only the query text is used; with one, the
            // row reader sets LastProtocolNumber from column 0.
            if (!hasFilter)
            {
                return _nativeDbConnection.GetList<ExamAttemptSchema>(query);
            }

            return _nativeDbConnection.GetList(query, queryParams, reader => new ExamAttemptSchema
            {
                LastProtocolNumber = reader.GetString(0)
            }).ToList();
        }
    }
}
