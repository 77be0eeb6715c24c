/*
 * Selects which briefings and instructions of a customizable briefing are due. A material is due
 * when one of the months ticked on it falls after the last passed Primary or Repeated result. Each
 * public method hands its own subquery of actualdate rows to BuildSql, which wraps it in one
 * shared query. The method then fills the parameters and reads each row as a material id plus a
 * flag that is true for a briefing and false for an instruction. All parameters live in one
 * dictionary on the instance: every public method clears it first and adds its ids, then
 * SetDateParams adds the date pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
	/// <summary>
	/// Репозиторий для работы с материалами. 
	/// Материалы - Инструктаж и инструкция.
	/// </summary>
	public class DisconnectedCustomizableBriefingMaterialsRepository
	{
        private readonly INativeDbConnection _nativeDbConnection;
        /// <summary>
        /// Parameter set reused by every query on this instance; Dictionary.Add throws on a
        /// repeated key, so it has to be cleared before each query's parameters are added.
        /// </summary>
        private Dictionary<string, object> _queryParams;
        /// <summary>
        /// Ordinal of the first result column, the briefing or instruction id selected in BuildSql.
        /// </summary>
        private const int materialId = 0;
        /// <summary>
        /// Ordinal of the second result column, mtype, which is TRUE for rows from the briefing
        /// link table and FALSE for rows from the instruction link table.
        /// </summary>
        private const int materialType = 1;

		/// <summary>
		/// Конструктор
		/// </summary>
        public DisconnectedCustomizableBriefingMaterialsRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
            _queryParams = new Dictionary<string, object>();
        }

        /// <summary>
        /// Взять материалы для работника
        /// </summary>
        /// <param name="briefingId">Id вводного инструктажа</param>
        /// <param name="workerId">Id работника</param>
        /// <param name="date">Дата. Можно передать null.</param>
        public ICollection<BriefingMaterials> GetMatrialsForWorker(int briefingId, int workerId, DateTime? date)
        {
            // Returns at most one row: the newest actualdate among the worker's passed Primary or
            // Repeated results for this briefing. Because of the LEFT JOIN, a worker with none
            // still gives a single NULL row, while an unknown worker id gives no row; both cases
            // make BuildSql count from January.
            const string worker =
                "\r\nSELECT btr.actualdate\r\n" +
                "  FROM worker w\r\n" +
                "  LEFT JOIN briefingtestresult btr \r\n" +
                "    ON btr.workerid = w.id \r\n" +
                "   AND btr.briefingid = @briefingId \r\n" +
                "   AND btr.IsPassed \r\n" +
                "   AND (btr.BriefingType = 'Primary' OR btr.BriefingType = 'Repeated')\r\n" +
                " WHERE w.id = @workerId\r\n" +
                " ORDER BY btr.actualdate DESC NULLS LAST, btr.id\r\n" +
                " LIMIT 1\r\n";
                string sql = BuildSql(worker);
            // Clear before adding, since the dictionary still holds the previous call's keys and
            // Add would throw on them.
            _queryParams.Clear();
            _queryParams.Add("@briefingId", briefingId);
            _queryParams.Add("@workerId", workerId);
            // A null date falls back to the current local date inside SetDateParams.
            SetDateParams(date);
            return _nativeDbConnection.GetList(sql, _queryParams, reader => new BriefingMaterials
            {
                MaterialId = reader.GetInt32(materialId), 
                IsBriefing = reader.GetBoolean(materialType)
            }).ToList();
        }

        /// <summary>
        /// Взять материалы для инструктажа
        /// </summary>
        /// <param name="briefingId">Id вводного инструктажа</param>
        /// <param name="date">Дата.</param>
        public ICollection<BriefingMaterials> GetMatrialsForBriefing(int briefingId, DateTime? date)
        {
            // A single epoch timestamp is earlier than the first day of any year after 1970, so
            // val becomes 0 and every month from January up to the given month is due.
            const string briefing =
                "\r\nSELECT to_timestamp(0) as actualdate\r\n";
            string sql = BuildSql(briefing);
            _queryParams.Clear();
            _queryParams.Add("@briefingId", briefingId);
            SetDateParams(date);
            return _nativeDbConnection.GetList(sql, _queryParams, reader => new BriefingMaterials
            {
                MaterialId = reader.GetInt32(materialId), 
                IsBriefing = reader.GetBoolean(materialType)
            }).ToList();
        }

        /// <summary>
        /// Взять материалы для сессии
        /// </summary>
        /// <param name="briefingId">Id вводного инструктажа</param>
        /// <param name="sessionId">Id сессии</param>
        public ICollection<BriefingMaterials> GetMatrialsForSession(int briefingId, int sessionId)
        {

            // DISTINCT ON keeps one row per worker logged into the session: the newest passed
            // result, or NULL. BuildSql then takes the minimum with NULL read as the epoch, so a
            // single worker without a pass this year sets val to 0; otherwise the earliest of
            // those latest passes decides. An empty session gives no rows, the minimum is NULL and
            // the CASE falls to 0.
            const string session =
                "\r\nSELECT DISTINCT ON (w.id) w.id AS workerid, btr.actualdate\r\n" +
                "  FROM loginresult l\r\n" +
                "  JOIN worker w ON w.id = workerid\r\n" +
                "  LEFT JOIN briefingtestresult btr \r\n" +
                "    ON btr.workerid = w.id\r\n" +
                "   AND btr.briefingid = @briefingId \r\n" +
                "   AND btr.IsPassed   \r\n" +
                "   AND (btr.BriefingType = 'Primary' OR btr.BriefingType = 'Repeated')\r\n" +
                " WHERE l.sessionid = @sessionId\r\n" +
                " ORDER BY w.id, btr.actualdate DESC NULLS LAST, btr.id\r\n";

            string sql = BuildSql(session);
            _queryParams.Clear();
            _queryParams.Add("@briefingId", briefingId);
            _queryParams.Add("@sessionId", sessionId);
            // Sessions are always judged against the current date.
            SetDateParams(null);
            return _nativeDbConnection.GetList(sql, _queryParams, reader => new BriefingMaterials
            {
                MaterialId = reader.GetInt32(materialId),
                IsBriefing = reader.GetBoolean(materialType)
            }).ToList();
        }


        /// <summary>
        /// Сформировать запрос
        /// </summary>
        private string BuildSql(string subSelect)
        {
            // The dateRange CTE turns the subquery into one row of twelve flags. val is the month
            // of the earliest actualdate when that date is on or after the first day of the
            // parameter year, else 0; month m is flagged when val < m <= @paramMonth. Example:
            // @paramMonth 5 and a last pass in month 2 of that year give val 2, so March, April
            // and May are flagged. A material is returned when any month ticked on it is also
            // flagged.
            return string.Format(
                "\r\nWITH dateRange AS (\r\n" +
                "    SELECT \r\n" +
                "        (CASE WHEN 1 <= @paramMonth AND 1 > val THEN TRUE ELSE FALSE END) AS January,\r\n" +
                "        (CASE WHEN 2 <= @paramMonth AND 2 > val THEN TRUE ELSE FALSE END) AS February,\r\n" +
                "        (CASE WHEN 3 <= @paramMonth AND 3 > val THEN TRUE ELSE FALSE END) AS March,\r\n" +
                "        (CASE WHEN 4 <= @paramMonth AND 4 > val THEN TRUE ELSE FALSE END) AS April,\r\n" +
                "        (CASE WHEN 5 <= @paramMonth AND 5 > val THEN TRUE ELSE FALSE END) AS May,\r\n" +
                "        (CASE WHEN 6 <= @paramMonth AND 6 > val THEN TRUE ELSE FALSE END) AS June,\r\n" +
                "        (CASE WHEN 7 <= @paramMonth AND 7 > val THEN TRUE ELSE FALSE END) AS July,\r\n" +
                "        (CASE WHEN 8 <= @paramMonth AND 8 > val THEN TRUE ELSE FALSE END) AS August,\r\n" +
                "        (CASE WHEN 9 <= @paramMonth AND 9 > val THEN TRUE ELSE FALSE END) AS September,\r\n" +
                "        (CASE WHEN 10 <= @paramMonth AND 10 > val THEN TRUE ELSE FALSE END) AS October,\r\n" +
                "        (CASE WHEN 11 <= @paramMonth AND 11 > val THEN TRUE ELSE FALSE END) AS November,\r\n" +
                "        (CASE WHEN 12 <= @paramMonth AND 12 > val THEN TRUE ELSE FALSE END) AS December\r\n" +
                "      FROM (\r\n" +
                "        SELECT CASE WHEN min(COALESCE(actualdate, to_timestamp(0))) >= @firstDay THEN extract(month FROM min(actualdate))::int \r\n" +
                "                    ELSE 0\r\n" +
                "               END AS val\r\n" +
                "          FROM (\r\n" +
                "                {0}\r\n" +
                "               ) t\r\n" +
                "           ) t0\r\n" +
                " )\r\n" +
                "SELECT cb.briefingid, TRUE AS mtype\r\n" +
                "   FROM customizablebriefing___briefing cb, dateRange\r\n" +
                "  WHERE cb.CustomizableBriefingId = @briefingId\r\n" +
                "    AND (\r\n" +
                "    (cb.January AND cb.January = dateRange.January ) OR \r\n" +
                "    (cb.February AND cb.February = dateRange.February) OR\r\n" +
                "    (cb.March AND cb.March = dateRange.March) OR\r\n" +
                "    (cb.April AND cb.April = dateRange.April) OR\r\n" +
                "    (cb.May AND cb.May = dateRange.May) OR\r\n" +
                "    (cb.June AND cb.June = dateRange.June) OR\r\n" +
                "    (cb.July AND cb.July = dateRange.July) OR\r\n" +
                "    (cb.August AND cb.August = dateRange.August) OR\r\n" +
                "    (cb.September AND cb.September = dateRange.September) OR\r\n" +
                "    (cb.October AND cb.October = dateRange.October) OR\r\n" +
                "    (cb.November AND cb.November = dateRange.November) OR\r\n" +
                "    (cb.December AND cb.December = dateRange.December)\r\n" +
                "    )\r\n" +
                "  UNION ALL \r\n" +
                "   SELECT cb.instructionid, FALSE AS mtype\r\n" +
                "   FROM customizablebriefing___instruction cb, dateRange\r\n" +
                "  WHERE cb.CustomizableBriefingId = @briefingId\r\n" +
                "    AND (\r\n" +
                "    (cb.January AND cb.January = dateRange.January ) OR \r\n" +
                "    (cb.February AND cb.February = dateRange.February) OR\r\n" +
                "    (cb.March AND cb.March = dateRange.March) OR\r\n" +
                "    (cb.April AND cb.April = dateRange.April) OR\r\n" +
                "    (cb.May AND cb.May = dateRange.May) OR\r\n" +
                "    (cb.June AND cb.June = dateRange.June) OR\r\n" +
                "    (cb.July AND cb.July = dateRange.July) OR\r\n" +
                "    (cb.August AND cb.August = dateRange.August) OR\r\n" +
                "    (cb.September AND cb.September = dateRange.September) OR\r\n" +
                "    (cb.October AND cb.October = dateRange.October) OR\r\n" +
                "    (cb.November AND cb.November = dateRange.November) OR\r\n" +
                "    (cb.December AND cb.December = dateRange.December)\r\n" +
                "    )\r\n", subSelect);
        }

        /// <summary>
        /// Задаёт значение параметров для запроса
        /// </summary>
        /// <param name="date">Дата. Можно передать null</param>
        private void SetDateParams(DateTime? date)
        {
            DateTime firstYearDay;
            int month;
            // Both branches reduce the date to the first day of its year and its month number, 1
            // to 12.
            if (date == null)
            {
                // DateTime.Now is local time, so the year and month follow the server's clock.
                var now = DateTime.Now;
                firstYearDay = new DateTime(now.Year, 1, 1);
                month = (now).Month;
            }
            else
            {
                firstYearDay = new DateTime(date.Value.Year, 1, 1);
                month = (date).Value.Month;
            }
            // Only appends, so each caller clears the dictionary and adds its own ids before
            // calling this.
            _queryParams.Add("@firstDay", firstYearDay);
            _queryParams.Add("@paramMonth", month);
        }
    } // class
} // namespace
