/*
 * Reads professions that have a primary briefing, together with that briefing's fields and their
 * instruction ids, in one native SQL query. Each result row comes back as a single text value. The
 * columns are joined with a "#*#" separator, split back into positional values, and parsed into
 * DataRow objects. The rows are then merged into one flattened object per profession id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.UpdatePolicies.From_3_6_0_To_3_6_1
{
    public class DisconnectedFlattenedProfessionRepository : BaseDisconnectedEntityRepository<FlattenedProfessionWithMainBriefing_3_6_0_To_3_6_1>
    {
        /// <summary>
        /// The table name passed here is what this._table holds, and it is formatted into the query
        /// as {5}.
        /// </summary>
        public DisconnectedFlattenedProfessionRepository(INativeDbConnection nativeDbConnection) :
            base(nativeDbConnection, "profession")
        {
        }

        public ICollection<FlattenedProfessionWithMainBriefing_3_6_0_To_3_6_1> GetAll()
        {
            // COALESCE replaces a missing briefing name or instruction id with 'empty' so that the
            // concatenation always has six parts. Because the filter is on bp.isprimary,
            // professions without a primary briefing link are left out despite the LEFT JOIN.
            // There is one row for each profession and instruction pair.
            var sqlQuery = String.Format(
                @"
SELECT (
    p.id || '{0}' || 
    bp.briefingid || '{1}' ||
    COALESCE(b.""name""::text, 'empty') || '{2}' || 
	bp.""period"" || '{3}' ||
    b.questionsinticket || '{4}' || 
    COALESCE(pir.instructionid::text, 'empty')
) AS Value
FROM {5} p
LEFT JOIN briefing___profession bp ON p.id = bp.professionid
LEFT JOIN briefing b ON bp.briefingid = b.id
LEFT JOIN professioninstructionreference pir ON p.id = pir.professionid 
WHERE bp.isprimary = true;
", "#*#"
 , "#*#"
 , "#*#"
 , "#*#"
 , "#*#"
 , this._table);

            var dataRows = _nativeDbConnection.GetList(sqlQuery)
                .Select(e =>
                {
                    // Values are read by position, in the order the query concatenates them:
                    // profession, briefing id, name, period, questions in ticket, instruction.
                    var values = SplitEntityOnProperties(e);

                    return new DataRow
                    {
                        Id = int.Parse(values[0]),
                        MainBriefingId = int.Parse(values[1]),
                        MainBriefingName = values[2] != "empty" ? values[2] : string.Empty,
                        MainBriefingPeriod = int.Parse(values[3]),
                        MainBriefingQuestionInTicket = int.Parse(values[4]),
                        InsctructionId = values[5] != "empty" ? (int?) int.Parse(values[5]) : null,
                    };
                })
               .ToList();

            // Keyed by profession id. The first row for a profession sets the briefing fields, and
            // later rows only add their instruction id. For example, profession 7 with
            // instructions 3 and 5 gives two rows and one object with InsctructionIds [3, 5].
            var flattenedProfessionWithMainBriefings = new Dictionary<int, FlattenedProfessionWithMainBriefing_3_6_0_To_3_6_1>();

            foreach (var dataRow in dataRows)
            {
                if (!flattenedProfessionWithMainBriefings.ContainsKey(dataRow.Id))
                {
                    flattenedProfessionWithMainBriefings.Add(
                        dataRow.Id,
                        new FlattenedProfessionWithMainBriefing_3_6_0_To_3_6_1
                        {
                            Id = dataRow.Id,
                            MainBriefingId = dataRow.MainBriefingId,
                            MainBriefingName = dataRow.MainBriefingName,
                            MainBriefingPeriod = dataRow.MainBriefingPeriod,
                            MainBriefingQuestionInTicket = dataRow.MainBriefingQuestionInTicket,
                            InsctructionIds = dataRow.InsctructionId != null
                                ? new List<int> { dataRow.InsctructionId.Value }
                                : null
                        });
                }
                else
                {
                    if(dataRow.InsctructionId != null)
                    {
                            flattenedProfessionWithMainBriefings[dataRow.Id]
                                .InsctructionIds.Add(dataRow.InsctructionId.Value);
                    }
                }
            }

            // The result has one object per profession id, and no order is promised.
            return flattenedProfessionWithMainBriefings.Values.ToList();
        }
    }
}
