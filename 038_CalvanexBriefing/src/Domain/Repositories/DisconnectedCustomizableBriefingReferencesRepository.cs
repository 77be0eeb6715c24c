/*
 * Reads, in one round trip, which calendar months are ticked on any briefing or instruction linked
 * to each customizable briefing. GetAll builds one grouped query over both link tables and gets
 * each group back as a single text value of fields joined by '#*#'. It then turns that value into
 * a map from month number 1 to 12 to a flag, keyed by the customizable briefing id.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Briefing.Domain.Repositories.Interfaces;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// The base class gets an empty second argument; GetAll names both link tables in its own SQL.
    /// </summary>
    public class DisconnectedCustomizableBriefingReferencesRepository :
        BaseDisconnectedEntityRepository<object>,
        IDisconnectedCustomizableBriefingReferencesRepository
    {
        /// <summary>
        /// Репозиторий для работы с месяцами календаря для вводного и итемами
        /// </summary>
        public DisconnectedCustomizableBriefingReferencesRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, string.Empty) { }

        /// <summary>
        /// Merges all required fields into single query to decrease amound of roundtrips.
        /// </summary>
        /// <param name="briefingIds">Briefing Ids</param>
        /// <returns>All required infomation about materials for specified briefing ids.</returns>
        public Dictionary<int, Dictionary<int, bool>> GetAll(ICollection<int> briefingIds)
        {
            // With no ids the WHERE clause stays empty, so every customizable briefing that has
            // link rows is returned. Ids are joined straight into the IN list; for example, 3 and
            // 7 become IN (3,7).
            string where = string.Empty;            
			if (briefingIds.Any())
			{
			    where = string.Format(" WHERE customizablebriefingid IN ({0})", string.Join(",", briefingIds));
			}
			
            // max over the month cast to int makes a month true when any linked row has it ticked,
            // and COALESCE writes 'empty' when every row is NULL for it. Placeholders {0} to {12}
            // become the separator, with one also after December. {13} and {14} both receive the
            // same WHERE clause, one for each half of the UNION ALL.
            const string query = @"
SELECT (
    CustomizableBriefingId::text || '{0}' ||
    COALESCE(max(January::int)::bool::text, 'empty') || '{1}' ||
    COALESCE(max(February::int)::bool::text, 'empty') || '{2}' ||
    COALESCE(max(March::int)::bool::text, 'empty') || '{3}' ||
    COALESCE(max(April::int)::bool::text, 'empty') || '{4}' ||
    COALESCE(max(May::int)::bool::text, 'empty') || '{5}' ||
    COALESCE(max(June::int)::bool::text, 'empty') || '{6}' ||
    COALESCE(max(July::int)::bool::text, 'empty') || '{7}' ||
    COALESCE(max(August::int)::bool::text, 'empty') || '{8}' ||
    COALESCE(max(September::int)::bool::text, 'empty') || '{9}' ||
    COALESCE(max(October::int)::bool::text, 'empty') || '{10}' ||
    COALESCE(max(November::int)::bool::text, 'empty') || '{11}' ||
    COALESCE(max(December::int)::bool::text, 'empty') || '{12}'
) AS VALUE
FROM (
SELECT CustomizableBriefingId, January, February, March, April, May, June, July, August, September, October, November, December
  FROM customizablebriefing___briefing 
 {13}
 UNION ALL 
 SELECT CustomizableBriefingId, January, February, March, April, May, June, July, August, September, October, November, December
 FROM customizablebriefing___instruction
 {14}
 ) AS t
 GROUP BY CustomizableBriefingId
";

            // GROUP BY yields one value per id, so the final ToDictionary meets no repeated key;
            // ids with no link rows are absent from the result.
            return _nativeDbConnection.GetList(string.Format(query, "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", "#*#", where, where))
                .Select(e =>
                {
                    // Index 0 is the id and indexes 1 to 12 are January to December, in the order
                    // the SQL concatenates them.
                    var properties = SplitEntityOnProperties(e);
                    // Only the text 'true' yields true; 'false' and 'empty' both map to false.
                    // Example: a briefing link with March ticked and an instruction link without
                    // it give max 1, so the text is 'true' and Months[3] is true.
                    return new
                           {
                               CustomizableBriefingId = int.Parse(properties[0]),
                               Months = new[]
                                        {
                                            new { Idx = 1, Value = properties[1] != "empty" && properties[1] == "true" },
                                            new { Idx = 2, Value = properties[2] != "empty" && properties[2] == "true" },
                                            new { Idx = 3, Value = properties[3] != "empty" && properties[3] == "true" },
                                            new { Idx = 4, Value = properties[4] != "empty" && properties[4] == "true" },
                                            new { Idx = 5, Value = properties[5] != "empty" && properties[5] == "true" },
                                            new { Idx = 6, Value = properties[6] != "empty" && properties[6] == "true" },
                                            new { Idx = 7, Value = properties[7] != "empty" && properties[7] == "true" },
                                            new { Idx = 8, Value = properties[8] != "empty" && properties[8] == "true" },
                                            new { Idx = 9, Value = properties[9] != "empty" && properties[9] == "true" },
                                            new { Idx = 10, Value = properties[10] != "empty" && properties[10] == "true" },
                                            new { Idx = 11, Value = properties[11] != "empty" && properties[11] == "true" },
                                            new { Idx = 12, Value = properties[12] != "empty" && properties[12] == "true" },
                                        }.ToDictionary(k => k.Idx, v => v.Value)
                           };
                })
                .ToDictionary(k => k.CustomizableBriefingId, v => v.Months);
        }
    } // class
} // namespace
