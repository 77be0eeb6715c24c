using JALNOTIX.Core.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	/// <summary>
	/// Builds native SQL autocomplete queries over archived exam attempts. Each lookup returns
	/// distinct display strings sorted by that string.
	/// </summary>
	public class DisconnectedArchiveLookupRepository : IDisconnectedArchiveLookupRepository
	{
		private INativeDbConnection _nativeDbConnection;

		/// <summary>
		/// Caps the number of suggestions returned by LookupEmployeeName, LookupEmployeeNumber and
		/// LookupPlacement. LookupMaterials and LookupCompany return every match.
		/// </summary>
		private const int limit = 20;

		public DisconnectedArchiveLookupRepository(INativeDbConnection nativeDbConnection)
		{
			_nativeDbConnection = nativeDbConnection;
		}

		/// <summary>
		/// Поиск доступных для просмотра материалов в участках архива неактивных пользователей доступных для просмотра представителю
		/// </summary>
		/// <param name="filter">строка для поиска</param>
		/// <param name="availableGroupIds">Коллекция доступных идентификаторов подразделений для фильтра по подразделению</param>
		/// <param name="availableStudyFlowsIds">Коллекция доступных идентификаторов потоков для фильтра по потоку</param>
		/// <returns>коллекция идентификатор участника - populargrid - lookup - идентификатор материала</returns>
		public IEnumerable<string> LookupMaterials(string filter, ICollection<int> availableGroupIds, ICollection<Guid> availableStudyFlowsIds)
		{
			string join = string.Empty;
			string where = string.Empty;
			string joinAnd = string.Empty;
			var param = new Dictionary<string, object>();

			// A null or empty collection adds neither the join nor the condition, so study flows
			// then do not restrict the results.
			if (availableStudyFlowsIds != null && availableStudyFlowsIds.Any())
			{
				// Placeholder indexes come from Enumerable.Range, and parameter indexes come from
				// the loop counter below. Both run from 0 to Count-1, so every @SfeIdN in the IN
				// list has exactly one value. For three flows this gives
				// "@SfeId0,@SfeId1,@SfeId2".
				string sfeids = string.Join(",", Enumerable.Range(0, availableStudyFlowsIds.Count).Select(j => string.Format("@SfeId{0}", j)));
				int i = 0;
				foreach (var sfeId in availableStudyFlowsIds)
				{
					param.Add(string.Format("SfeId{0}", i), sfeId);
					i++;
				}

				join += " JOIN studyflow___employee sfe ON a.concreteemployeeid = sfe.employeeid ";
				// Every condition carries its own leading AND because it is appended after
				// "a.isdeleted = false". The same fragment is reused in both UNION branches, so
				// both must keep the alias "a".
				joinAnd = joinAnd + " AND sfe.studyflowid IN (" + sfeids + ") ";
			}

			// A null or empty collection leaves groups unrestricted.
			if (availableGroupIds != null && availableGroupIds.Any())
			{
				string grids = string.Join(",", Enumerable.Range(0, availableGroupIds.Count).Select(j => string.Format("@GrId{0}", j)));
				int i = 0;
				foreach (var grId in availableGroupIds)
				{
					param.Add(string.Format("GrId{0}", i), grId);
					i++;
				}

				join += " JOIN employee ee ON a.concreteemployeeid = ee.id ";
				joinAnd = joinAnd + " AND ee.groupid IN (" + grids + ") ";
			}

			// A filter of only spaces passes this check but trims to an empty string, so the
			// pattern becomes '%%' and matches every name.
			if (!string.IsNullOrEmpty(filter))
			{
				// The filter is lowercased here and the column is lowercased in SQL, which makes
				// the substring match case-insensitive.
				param.Add("Filter", filter.Trim().ToLower());
				where = where + " WHERE lower(t.MaterialFullName) like('%' || @Filter || '%') ";
			}

			// Attempts of type 6 are listed by profile name and all other attempts by course name.
			// UNION merges a name that appears in both branches into one. The filter is applied on
			// the outer alias t because MaterialFullName exists only there. For example, code "A1"
			// and name "Safety" give "A1 Safety".
			string query = @"
SELECT *  FROM (
    SELECT DISTINCT (m.code || ' '::text) || m.name AS MaterialFullName  
    FROM attempts a  
    JOIN CachedCourses m ON a.CourseId = m.Id 
    " + join + @"
    WHERE a.attempttype != 6 
	AND a.isdeleted = false
    " + joinAnd + @"
    UNION
    SELECT DISTINCT cprof.name AS MaterialFullName  
    FROM attempts a
    JOIN profileresultattempts pra ON pra.examattemptschemaid = a.id
    JOIN profileresults pr ON pr.id = pra.profileresultschemaid
    JOIN cachedprofiles cprof  ON cprof.id = pr.profileid
    " + join + @"
    WHERE a.attempttype = 6 
	AND a.isdeleted = false
    " + joinAnd + @"
) t 
" + where + @"
 ORDER BY t.MaterialFullName";

			return _nativeDbConnection.GetList(query, param, (reader) =>
			{
				return reader.GetString(0);
			}).ToList();
		}

		/// <summary>
		/// Поиск доступных для просмотра пользователей в участках архива неактивных пользователей доступных для просмотра представителю
		/// </summary>
		/// <param name="filter">строка для поиска</param>
		/// <param name="availableGroupIds">Коллекция доступных идентификаторов подразделений для фильтра по подразделению</param>
		/// <param name="availableStudyFlowsIds">Коллекция доступных идентификаторов потоков для фильтра по потоку</param>
		/// <returns>коллекция идентификатор участника - populargrid - lookup - фио пользователя участвующего в экзамене</returns>
		public IEnumerable<string> LookupEmployeeName(string filter, ICollection<int> availableGroupIds, ICollection<Guid> availableStudyFlowsIds)
		{
			var conditions = new Collection<string>();
			string join = string.Empty;
			string where = string.Empty;
			var param = new Dictionary<string, object>();

			if (availableStudyFlowsIds != null && availableStudyFlowsIds.Any())
			{
				string sfeids = string.Join(",", Enumerable.Range(0, availableStudyFlowsIds.Count).Select(j => string.Format("@SfeId{0}", j)));
				int i = 0;
				foreach (var sfeId in availableStudyFlowsIds)
				{
					param.Add(string.Format("SfeId{0}", i), sfeId);
					i++;
				}

				join += " JOIN studyflow___employee sfe ON a.concreteemployeeid = sfe.employeeid ";
				conditions.Add(" sfe.studyflowid IN (" + sfeids + ") ");
			}

			if (availableGroupIds != null && availableGroupIds.Any())
			{
				string grids = string.Join(",", Enumerable.Range(0, availableGroupIds.Count).Select(j => string.Format("@GrId{0}", j)));
				int i = 0;
				foreach (var grId in availableGroupIds)
				{
					param.Add(string.Format("GrId{0}", i), grId);
					i++;
				}

				join += " JOIN employee ee ON a.concreteemployeeid = ee.id ";
				conditions.Add(" ee.groupid IN (" + grids + ") ");
			}

			// Joins the conditions as " AND x AND y" so the fragment can follow the fixed WHERE
			// clause. It stays empty when no restriction applies.
			var joinAnd = conditions.Any() ? " AND " + string.Join(" AND ", conditions) : string.Empty;

			if (!string.IsNullOrEmpty(filter))
			{
				param.Add("Filter", filter.Trim().ToLower());
				where = where + " WHERE lower(t.employeefullname) like('%' || @Filter || '%') ";
			}

			// COALESCE keeps a missing third name from turning the whole concatenation into NULL.
			// Surname "S" and name "N" with no third name give "S N".
			string query = string.Format(@"
SELECT *  FROM (
    SELECT DISTINCT ((e.surname || ' '::text) || e.name) || COALESCE(' '::text || e.thirdname, ''::text) AS employeefullname  
    FROM attempts a  
    JOIN cachedemployees e ON a.employeeid = e.id 
	{0}
    WHERE a.isdeleted = false
	{1}
) t 
 {2}
 ORDER BY t.employeefullname limit {3} ", join, joinAnd, where, limit);

			return _nativeDbConnection.GetList(query, param, (reader) =>
			{
				return reader.GetString(0);
			}).ToList();
		}

		/// <summary>
		/// Поиск доступных для просмотра участников экзамена в участках архива неактивных пользователей доступных для просмотра представителю
		/// </summary>
		/// <param name="filter">строка для поиска</param>
		/// <param name="availableGroupIds">Коллекция доступных идентификаторов подразделений для фильтра по подразделению</param>
		/// <param name="availableStudyFlowsIds">Коллекция доступных идентификаторов потоков для фильтра по потоку</param>
		/// <returns>коллекция идентификатор участника - populargrid - lookup - номер табельного пользователя участвующего в экзамене</returns>
		public IEnumerable<string> LookupEmployeeNumber(string filter, ICollection<int> availableGroupIds, ICollection<Guid> availableStudyFlowsIds)
		{
			var conditions = new Collection<string>();
			string join = string.Empty;
			string where = string.Empty;
			var param = new Dictionary<string, object>();

			if (availableStudyFlowsIds != null && availableStudyFlowsIds.Any())
			{
				string sfeids = string.Join(",", Enumerable.Range(0, availableStudyFlowsIds.Count).Select(j => string.Format("@SfeId{0}", j)));
				int i = 0;
				foreach (var sfeId in availableStudyFlowsIds)
				{
					param.Add(string.Format("SfeId{0}", i), sfeId);
					i++;
				}

				join += " JOIN studyflow___employee sfe ON a.concreteemployeeid = sfe.employeeid ";
				conditions.Add(" sfe.studyflowid IN (" + sfeids + ") ");
			}

			if (availableGroupIds != null && availableGroupIds.Any())
			{
				string grids = string.Join(",", Enumerable.Range(0, availableGroupIds.Count).Select(j => string.Format("@GrId{0}", j)));
				int i = 0;
				foreach (var grId in availableGroupIds)
				{
					param.Add(string.Format("GrId{0}", i), grId);
					i++;
				}

				join += " JOIN employee ee ON a.concreteemployeeid = ee.id ";
				conditions.Add(" ee.groupid IN (" + grids + ") ");
			}

			var joinAnd = conditions.Any() ? " AND " + string.Join(" AND ", conditions) : string.Empty;

			if (!string.IsNullOrEmpty(filter))
			{
				param.Add("Filter", filter.Trim().ToLower());
				where = where + " WHERE lower(t.number) like('%' || @Filter || '%') ";
			}

			// The personnel number is lowercased before matching, so letters in numbers match
			// regardless of case.
			string query = string.Format(@"
SELECT *  FROM (
    SELECT DISTINCT e.number  
    FROM attempts a  
    JOIN cachedemployees e ON a.employeeid = e.id 
	{0}
    WHERE a.isdeleted = false
	{1}
) t 
 {2}
 ORDER BY t.number limit {3} ", join, joinAnd, where, limit);

			return _nativeDbConnection.GetList(query, param, (reader) =>
			{
				return reader.GetString(0);
			}).ToList();
		}

		/// <summary>
		/// Поиск доступных для просмотра компаний-работодателей участников экзамена в участках архива неактивных пользователей доступных для просмотра представителю
		/// </summary>
		/// <param name="filter">строка для поиска</param>
		/// <param name="allowedCompanieNames">Доступные компании</param>
		/// <returns>коллекция идентификатор участника - populargrid - lookup - Имя компании-работодателя</returns>
		public IEnumerable<string> LookupCompany(string filter, ICollection<string> allowedCompanieNames)
		{
			var conditions = new Collection<string>();
			string join = string.Empty;
			string where = string.Empty;
			var param = new Dictionary<string, object>();

			if (allowedCompanieNames != null && allowedCompanieNames.Any())
			{
				string companies = string.Join(",", Enumerable.Range(0, allowedCompanieNames.Count).Select(j => string.Format("@Ccn{0}", j)));
				int i = 0;
				foreach (var comName in allowedCompanieNames)
				{
					param.Add(string.Format("Ccn{0}", i), comName);
					i++;
				}

				// Companies are restricted by name rather than by id, so every company sharing an
				// allowed name is included.
				conditions.Add(" c.name IN (" + companies + ") ");
			}

			var joinAnd = conditions.Any() ? " AND " + string.Join(" AND ", conditions) : string.Empty;

			if (!string.IsNullOrEmpty(filter))
			{
				// This fragment starts with AND because it is placed inside the subquery after the
				// fixed WHERE clause.
				param.Add("Filter", filter.Trim().ToLower());
				where = where + " AND lower(c.name) like('%' || @Filter || '%') ";
			}

			string query = string.Format(@"
SELECT *  FROM (
    SELECT DISTINCT c.name  
    FROM attempts a  
    JOIN cachedemployees e ON a.employeeid = e.id 
	JOIN cachedcompanies c ON e.companyid = c.id
	{0}
    WHERE a.isdeleted = false
	{1}
	{2}
) t 
 ORDER BY t.name", join, joinAnd, where);

			return _nativeDbConnection.GetList(query, param, (reader) =>
			{
				return reader.GetString(0);
			}).ToList();
		}

		/// <summary>
		/// Поиск доступных для просмотра приемок участников экзамена в участках архива неактивных пользователей доступных для просмотра представителю
		/// </summary>
		/// <param name="filter">строка для поиска</param>
		/// <returns>коллекция идентификатор участника - populargrid - lookup - Имя подразделения работодателя</returns>
		public IEnumerable<string> LookupPlacement(string filter)
		{
			string where = string.Empty;
			var param = new Dictionary<string, object>();

			// Placements are matched only by the filter and are not restricted by group, flow or
			// company.
			if (!string.IsNullOrEmpty(filter))
			{
				param.Add("Filter", filter.Trim().ToLower());
				where = where + " AND lower(p.name) like('%' || @Filter || '%') ";
			}

			string query = string.Format(@"
SELECT *  FROM (
    SELECT DISTINCT p.name  
    FROM attempts a  
    JOIN cachedemployees e ON a.employeeid = e.id 
	JOIN cachedplacements p ON e.placementid = p.id
    WHERE a.isdeleted = false
	{0}
) t 
 ORDER BY t.name limit {1} ", where, limit);

			return _nativeDbConnection.GetList(query, param, (reader) =>
			{
				return reader.GetString(0);
			}).ToList();
		}
	}
}
