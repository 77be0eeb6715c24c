/*
 * Reads and writes the link table between customizable briefings and briefings, where each row
 * holds twelve boolean month columns. Reads build SQL that packs each row into one '#*#'-joined
 * string, with 'empty' in place of NULL. All of them go through the protected GetAll(string),
 * which parses the parts back into entities. Writes interpolate entity values straight into SQL
 * text. Inserts and updates send one statement per entity through the base ExecuteWithBatch. The
 * re-pointing and delete methods issue a single statement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate.Util;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories.Interfaces;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedCustomizableBriefingBriefingReferenceRepository
        : BaseDisconnectedEntityRepository<CustomizableBriefingBriefingReference>, IDisconnectedCustomizableBriefingBriefingReferenceRepository
    {
        /// <summary>
        /// The order matches calendar months, so a 1-based month number minus one indexes its
        /// column name. These strings double as the SQL column names in the month filter.
        /// </summary>
        private readonly string[] _monthsNames = new[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

        /// <summary>
        /// Passes the connection and the link table name to the base repository.
        /// </summary>
        public DisconnectedCustomizableBriefingBriefingReferenceRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CustomizableBriefing___Briefing")
        {
        }

        /// <summary>
        /// Reads every row of the table with no filter.
        /// </summary>
        public ICollection<CustomizableBriefingBriefingReference> GetAll(params object[] @params)
        {
            // Each column is cast to text and then COALESCEd. A NULL becomes 'empty', so the parts
            // keep their positions when the row is split.
            var sql = $@"
                SELECT (
                    COALESCE(CustomizableBriefingId::text, 'empty') || '#*#' ||
                    COALESCE(BriefingId::text, 'empty') || '#*#' ||
                    COALESCE(January::text, 'empty') || '#*#' ||
                    COALESCE(February::text, 'empty') || '#*#' ||
                    COALESCE(March::text, 'empty') || '#*#' ||
                    COALESCE(April::text, 'empty') || '#*#' ||
                    COALESCE(May::text, 'empty') || '#*#' ||
                    COALESCE(June::text, 'empty') || '#*#' ||
                    COALESCE(July::text, 'empty') || '#*#' ||
                    COALESCE(August::text, 'empty') || '#*#' ||
                    COALESCE(September::text, 'empty') || '#*#' ||
                    COALESCE(October::text, 'empty') || '#*#' ||
                    COALESCE(November::text, 'empty') || '#*#' ||
                    COALESCE(December::text, 'empty')
                ) AS VALUE
                FROM {_table}
            ";

            return GetAll(sql);
        }

        /// <summary>
        /// Builds a WHERE clause from the set fields of the parameter object, joining the
        /// conditions with AND. If no field is set, every row is returned.
        /// </summary>
        public ICollection<CustomizableBriefingBriefingReference> GetAll(CustomizableBriefingBriefingReferenceParams @params)
        {
            // A null parameter object is rejected with ArgumentException before any SQL is built.
            if (@params == null)
                throw new ArgumentException();

            var conditions = new List<string>();
            // An id of zero or less, or a missing one, adds no condition on that column.
            if (@params?.CustomizableBriefingId > 0)
            {
                conditions.Add($"CustomizableBriefingId = {@params.CustomizableBriefingId}");
            }
            if (@params?.BriefingId > 0)
            {
                conditions.Add($"BriefingId = {@params.BriefingId}");
            }
            if (@params?.Months != null)
            {
                // Months is an inclusive, 1-based range. For (3, 5) the count is 3, and the
                // segment starts at index 2, giving March, April and May.
                var monthsCount = @params.Months.Item2 - @params.Months.Item1 + 1;
                // A range whose end is before its start gives a count of zero or less and adds no
                // month filter.
                if (monthsCount > 0)
                {
                    var months = new ArraySegment<string>(_monthsNames, @params.Months.Item1 - 1, monthsCount);

                    // The month columns are booleans, so (March OR April OR May) matches rows
                    // flagged for at least one month in the range.
                    conditions.Add($"({string.Join(" OR ", months)})");
                }
            }

            var sql = $@"
                SELECT (
                    COALESCE(CustomizableBriefingId::text, 'empty') || '#*#' ||
                    COALESCE(BriefingId::text, 'empty') || '#*#' ||
                    COALESCE(January::text, 'empty') || '#*#' ||
                    COALESCE(February::text, 'empty') || '#*#' ||
                    COALESCE(March::text, 'empty') || '#*#' ||
                    COALESCE(April::text, 'empty') || '#*#' ||
                    COALESCE(May::text, 'empty') || '#*#' ||
                    COALESCE(June::text, 'empty') || '#*#' ||
                    COALESCE(July::text, 'empty') || '#*#' ||
                    COALESCE(August::text, 'empty') || '#*#' ||
                    COALESCE(September::text, 'empty') || '#*#' ||
                    COALESCE(October::text, 'empty') || '#*#' ||
                    COALESCE(November::text, 'empty') || '#*#' ||
                    COALESCE(December::text, 'empty')
                ) AS VALUE
                FROM {_table}
                {(conditions.Any() ? " WHERE " + string.Join(" AND ", conditions) : string.Empty)}
            ";

            return GetAll(sql);
        }

        /// <summary>
        /// Writes one INSERT per entity. The bool month values interpolate as True or False, which
        /// PostgreSQL reads as boolean literals.
        /// </summary>
        public void Insert(params CustomizableBriefingBriefingReference[] entities) =>
            ExecuteWithBatch(entities,
                       e => $@"
                INSERT INTO {_table} (
                    CustomizableBriefingId,
                    BriefingId,
                    January,
                    February,
                    March,
                    April,
                    May,
                    June,
                    July,
                    August,
                    September,
                    October,
                    November,
                    December
                )
                VALUES (
                    {e.CustomizableBriefingId},
                    {e.BriefingId},
                    {e.January},
                    {e.February},
                    {e.March},
                    {e.April},
                    {e.May},
                    {e.June},
                    {e.July},
                    {e.August},
                    {e.September},
                    {e.October},
                    {e.November},
                    {e.December}
                )");

        /// <summary>
        /// Rewrites only the twelve month flags of the row found by its CustomizableBriefingId and
        /// BriefingId pair. The pair itself is never changed here.
        /// </summary>
        public void Update(params CustomizableBriefingBriefingReference[] entities) =>
            ExecuteWithBatch(entities,
                            e => $@"
                UPDATE {_table} SET
                    January = {e.January},
                    February = {e.February},
                    March = {e.March},
                    April = {e.April},
                    May = {e.May},
                    June = {e.June},
                    July = {e.July},
                    August = {e.August},
                    September = {e.September},
                    October = {e.October},
                    November = {e.November},
                    December = {e.December}
                WHERE CustomizableBriefingId = {e.CustomizableBriefingId} AND BriefingId = {e.BriefingId}");

        /// <summary>
        /// Moves every link that points at oldId over to newId, across all customizable briefings.
        /// </summary>
        public void UpdateBriefingId(int oldId, int newId) =>
                     _nativeDbConnection.ExecuteUpdate($"UPDATE {_table} SET BriefingId = {newId} WHERE BriefingId = {oldId};");

        /// <summary>
        /// Deletes every link row for the given briefing ids.
        /// </summary>
        public void RemoveByBriefingsIds(List<int> ids)
        {
            // An empty list returns early, because "IN ()" is not valid SQL. A null list throws on
            // Count.
            if (ids.Count == 0)
                return;
            _nativeDbConnection.ExecuteUpdate($"DELETE FROM {_table} WHERE BriefingId IN ({string.Join(", ", ids)});");
        }

        /// <summary>
        /// Deletes every link row for the given customizable briefing ids. An empty list does
        /// nothing.
        /// </summary>
        public void RemoveByCustomizableBriefingsIds(List<int> ids)
        {
            if (ids.Count == 0)
                return;
            _nativeDbConnection.ExecuteUpdate($"DELETE FROM {_table} WHERE CustomizableBriefingId IN ({string.Join(", ", ids)});");
        }

        /// <summary>
        /// Maps the split parts in select order. The two ids go through int.Parse, so an 'empty' id
        /// throws. A month is true only when its text is "true", which makes both NULL ('empty')
        /// and false read as false.
        /// </summary>
        protected ICollection<CustomizableBriefingBriefingReference> GetAll(string sql) => base.GetAll(sql,
                    properties => new CustomizableBriefingBriefingReference
                    {
                        CustomizableBriefingId = int.Parse(properties[0]),
                        BriefingId = int.Parse(properties[1]),
                        January = properties[2] != "empty" && properties[2] == "true",
                        February = properties[3] != "empty" && properties[3] == "true",
                        March = properties[4] != "empty" && properties[4] == "true",
                        April = properties[5] != "empty" && properties[5] == "true",
                        May = properties[6] != "empty" && properties[6] == "true",
                        June = properties[7] != "empty" && properties[7] == "true",
                        July = properties[8] != "empty" && properties[8] == "true",
                        August = properties[9] != "empty" && properties[9] == "true",
                        September = properties[10] != "empty" && properties[10] == "true",
                        October = properties[11] != "empty" && properties[11] == "true",
                        November = properties[12] != "empty" && properties[12] == "true",
                        December = properties[13] != "empty" && properties[13] == "true"
                    });
    }
}
