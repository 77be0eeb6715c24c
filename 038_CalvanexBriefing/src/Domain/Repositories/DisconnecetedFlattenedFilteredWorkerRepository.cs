/*
 * Builds one PostgreSQL query that lists active workers for a paged, sortable table and returns
 * the total match count together with the requested page. WorkersDataFilter arrives from the
 * client, and GetAll turns its set fields into WHERE conditions, picks the sort column and the
 * OFFSET/FETCH window, and puts a count row ahead of the data rows with UNION ALL. The reader
 * callback spots that first row through a -1 sentinel, stores the count, and maps every later row
 * into a WorkerToTableMap, taking the primary profession out of the caret-joined profession list.
 * The result is a tuple of the count and the rows in query order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using Npgsql;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Filter, sort and paging options sent by the client. Text and list fields left null or blank
    /// add no condition, and CurrentPage is one-based and applies only together with PageSize.
    /// </summary>
    [DataContract(Namespace = BriefingDataApplication.RestHeader)]
    public class WorkersDataFilter
    {
        [DataMember(Name = "FullName", Order = 3)]
        public string FullName { get; set; }

        /// <summary>
        /// Profession names separated by '^'; each name must appear among the worker's professions.
        /// </summary>
        [DataMember(Name = "ProfessionsSearchNames", Order = 7)]
        public string ProfessionsSearchNames { get; set; }

        /// <summary>
        /// When true, the worker must also have exactly as many professions as names were given.
        /// </summary>
        [DataMember(Name = "StrictSearchProfessionsSearch", Order = 8)]
        public bool StrictSearchProfessionsSearch { get; set; }

        [DataMember(Name = "ProfessionId", Order = 10)]
        public int? ProfessionId { get; set; }

        [DataMember(Name = "SubdivisionsList", Order = 12)]
        public List<int> SubdivisionsList { get; set; }

        [DataMember(Name = "WorkShiftsList", Order = 13)]
        public List<int> WorkShiftsList { get; set; }

        [DataMember(Name = "ProfileId", Order = 14)]
        public int? ProfileId { get; set; }

        [DataMember(Name = "PageSize", Order = 15)]
        public int? PageSize { get; set; }

        [DataMember(Name = "CurrentPage", Order = 16)]
        public int? CurrentPage { get; set; }

        /// <summary>
        /// One of FullName, Number, SecondName, Name, ThirdName or BirthYear; anything else, null
        /// included, sorts by SecondName.
        /// </summary>
        [DataMember(Name = "SortColumn", Order = 17)]
        public string SortColumn { get; set; }

        [DataMember(Name = "GroupBy", Order = 18)]
        public string GroupBy { get; set; }

        [DataMember(Name = "PropertyTitle", Order = 19)]
        public string PropertyTitle { get; set; }

        /// <summary>
        /// Null counts as ascending.
        /// </summary>
        [DataMember(Name = "SortAsc", Order = 20)]
        public bool? SortAsc { get; set; }
    }

    /// <summary>
    /// One worker row of the table; values missing in the database become empty strings, 0 or
    /// false.
    /// </summary>
    [DataContract(Namespace = BriefingDataApplication.RestHeader)]
    public class WorkerToTableMap
    {
        [DataMember(Name = "Id", Order = 1)]
        public int Id { get; set; }

        [DataMember(Name = "BirthYear", Order = 2)]
        public int BirthYear { get; set; }

        /// <summary>
        /// Formatted as dd.MM.yyyy, or empty when the database has no date.
        /// </summary>
        [DataMember(Name = "BirthDate", Order = 3)]
        public string BirthDate { get; set; }

        [DataMember(Name = "IsTemporarilyAbsent", Order = 4)]
        public bool IsTemporarilyAbsent { get; set; }

        [DataMember(Name = "Number", Order = 5)]
        public string Number { get; set; }

        [DataMember(Name = "Name", Order = 6)]
        public string Name { get; set; }

        [DataMember(Name = "SecondName", Order = 7)]
        public string SecondName { get; set; }

        [DataMember(Name = "ThirdName", Order = 8)]
        public string ThirdName { get; set; }

        [DataMember(Name = "PrimaryProfession", Order = 9)]
        public string PrimaryProfession { get; set; }

        /// <summary>
        /// Non-primary profession names joined by '^'; ProfessionsString holds the same list joined
        /// by commas.
        /// </summary>
        [DataMember(Name = "ProfessionsList", Order = 10)]
        public string ProfessionsList { get; set; }

        /// <summary>
        /// Profile names joined by '^'; ProfilesString holds them joined by commas.
        /// </summary>
        [DataMember(Name = "ProfilesList", Order = 11)]
        public string ProfilesList { get; set; }

        [DataMember(Name = "ProfessionsString", Order = 12)]
        public string ProfessionsString { get; set; }

        [DataMember(Name = "ProfilesString", Order = 13)]
        public string ProfilesString { get; set; }

        [DataMember(Name = "SubdivisionId", Order = 14)]
        public int SubdivisionId { get; set; }

        [DataMember(Name = "SubdivisionName", Order = 15)]
        public string SubdivisionName { get; set; }

        [DataMember(Name = "WorkShiftId", Order = 16)]
        public int WorkShiftId { get; set; }

        [DataMember(Name = "WorkShiftName", Order = 17)]
        public string WorkShiftName { get; set; }

        [DataMember(Name = "Email", Order = 18)]
        public string Email { get; set; }
    }

    /// <summary>
    /// Read-only repository whose single query returns Item1 as the number of workers matching the
    /// filter before paging and Item2 as the rows of the requested page.
    /// </summary>
    public class DisconnecetedFlattenedFilteredWorkerRepository : BaseDisconnectedEntityRepository<System.Tuple<int, LinkedList<WorkerToTableMap>>>, IReadOnlySyncEntityRepositoryWithParams<System.Tuple<int, LinkedList<WorkerToTableMap>>, WorkersDataFilter>
    {
        public DisconnecetedFlattenedFilteredWorkerRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Workers")
        {}

        public System.Tuple<int, LinkedList<WorkerToTableMap>> GetAll(WorkersDataFilter @params)
        {
            // Conditions collected here are joined with AND and applied to the derived table t, so
            // they can use its column aliases such as fullname, ProfilesIds and ProfCount.
            var filtersList = new Collection<string>();

            if (!string.IsNullOrWhiteSpace(@params.FullName))
            {
                // Case-insensitive substring match on "SecondName Name ThirdName"; single quotes
                // are doubled so the value stays inside the SQL string literal.
                filtersList.Add(string.Format("lower(fullname) like lower('%{0}%')", @params.FullName.Replace("'", "''")));
            }

            if (@params.SubdivisionsList != null && @params.SubdivisionsList.Any())
            {
                // IDs are written as quoted literals, so [3, 7] becomes SubdivisionId IN ('3',
                // '7'); an empty list is treated like null.
                filtersList.Add(string.Format("SubdivisionId IN ('{0}')", string.Join("', '", @params.SubdivisionsList)));
            }

            if (@params.WorkShiftsList != null && @params.WorkShiftsList.Any()) {
                filtersList.Add(string.Format("WorkShiftid IN ('{0}')", string.Join("', '", @params.WorkShiftsList)));
            }

            if (@params.ProfileId.HasValue) {
                // ProfilesIds is a '^'-joined id list, and wrapping it in carets makes the pattern
                // match whole ids only. For ProfilesIds '3^15', ProfileId 5 gives the pattern
                // '%^5^%' against '^3^15^' and fails, while 15 matches.
                filtersList.Add(string.Format("'^' || ProfilesIds || '^' like lower('%^{0}^%')", @params.ProfileId.Value));
            }

            if (!string.IsNullOrWhiteSpace(@params.ProfessionsSearchNames)) {
                // Empty segments are dropped, so 'Welder^^Fitter^' yields two names, each adding
                // its own LIKE condition; a worker must carry all of them.
                var professions = @params.ProfessionsSearchNames.Split("^", System.StringSplitOptions.RemoveEmptyEntries).ToList();
                foreach (var pe in professions) {
                    filtersList.Add(string.Format("'^' || lower(Professions) || '^' like lower('%^{0}^%')", pe.Replace("'", "''")));
                }

                if (@params.StrictSearchProfessionsSearch) {
                    // ProfCount is the worker's total number of professions, so with
                    // 'Welder^Fitter' strict mode keeps only workers whose professions are exactly
                    // those two.
                    filtersList.Add(string.Format("ProfCount = {0}", professions.Count));
                }
            }

            var pageLimits = string.Empty;
            string fieldName;
            var sortDir = (!@params.SortAsc.HasValue || @params.SortAsc.Value) ? "asc" : "desc";
            // Tie-breaker after the chosen column; when sorting by FullName itself, Number is used
            // as the tie-breaker instead.
            var secondSortColumn = "res.FullName";
            switch (@params.SortColumn) {
                case "FullName":
                    fieldName = "res.FullName";
                    secondSortColumn = "res.Number";
                    break;
                case "Number":
                    fieldName = "res.Number";
                    break;
                case "SecondName":
                    fieldName = "res.SecondName";
                    break;
                case "Name":
                    fieldName = "res.Name";
                    break;
                case "ThirdName":
                    fieldName = "res.ThirdName";
                    break;
                case "BirthYear":
                    fieldName = "res.BirthYear";
                    break;
                default:
                    fieldName = "res.SecondName";
                    break;
            }

            // Paging needs both values. With PageSize 20 and CurrentPage 3 the offset is (3 - 1) *
            // 20 = 40 and 20 rows are fetched. If either value is missing, all matching rows are
            // returned.
            if (@params.PageSize.HasValue) {
                if (@params.CurrentPage.HasValue) {
                    pageLimits = string.Format(" OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY", (@params.CurrentPage.Value - 1) * @params.PageSize.Value, @params.PageSize.Value);
                }
            }

            // The two CTEs collapse each worker's profiles and professions into '^'-joined
            // strings, plus the profile ids and the profession count that the filters use. res
            // keeps only active workers and applies the filters. The final select puts a count row
            // first, with count(*) as text in the fifth column and nulls elsewhere, so that it
            // matches the twenty columns of res for UNION ALL. The data rows follow, ordered by
            // the subdivision's place in the structure, then the chosen column and the
            // tie-breaker, and the page window applies only to them.
            var sql = @"
with profilesForWorker as (
	select 
		pw.workerid,
		string_agg(p.name, '^') as pname,
		string_agg(p.id::text, '^') as pid
	from profile___worker pw , profile p
	where pw.profileid = p.id
	group by pw.workerid
),

professionsForWorker as (
	select 
		pr.workerid,
		string_agg(p.name, '^') as prnames,
		count(*) as pcount
	from ProfessionReference pr , Profession p
	where pr.ProfessionId = p.Id
	group by pr.workerid
),


res as (
select *
from (SELECT 
    w.Id, 
    BirthYear as BirthYear, 
    BirthDate as BirthDate, 
    IsTemporarilyAbsent as IsTemporarilyAbsent, 
    Number as Number, 
    (w.SecondName || ' ' || w.name || COALESCE(' ' || w.thirdname::text, '')) as FullName,
    w.Name as Name,
	SecondName as SecondName, 
	ThirdName as ThirdName,
	p.name as PrimaryProfession, 
	pr2.prnames as Professions,
	pw.pname as Profiles,
	subdivisionid as SubdivisionId,
	s.name as SubdivisionName,
	w.WorkShiftid as WorkShiftid,
	ws.name as WorkShiftName,
	email as email,
	pw.pid as ProfilesIds,
	pr2.pcount as ProfCount,
	s.OrderInSubdivisionsStructure
FROM worker w
left JOIN ProfessionReference pr ON pr.WorkerId = w.Id and pr.isprimary
left JOIN Profession p ON pr.ProfessionId = p.Id 
left JOIN professionsForWorker pr2 ON pr2.WorkerId = w.Id
left join profilesForWorker pw  on pw.workerid = w.id 
left join subdivision s on s.id = w.subdivisionid
left join workshift ws on ws.id = w.WorkShiftid
where w.isactive ) as t" + ((filtersList.Count > 0) ? (" where " + string.Join(" AND ", filtersList)) : string.Empty) +
") select null,null,null,null,count(*)::text,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null from res union all (" +
"select * from res " + string.Format("order by res.OrderInSubdivisionsStructure, {0} {1}, {2} {3})", fieldName, sortDir, secondSortColumn, pageLimits);

            // -1 marks that the count row has not been read yet; the first record the callback
            // sees sets it.
            int totalCount = -1;
            var data = new LinkedList<WorkerToTableMap>();

            IEnumerable<WorkerToTableMap> workerDescriptors = _nativeDbConnection.GetList<WorkerToTableMap>(sql, r => {
                    if (totalCount == -1) {
                        // The count was cast to text in the Number column (index 4), so it is
                        // parsed back here; the empty object returned is the placeholder that
                        // Skip(1) drops.
                        totalCount = int.Parse(r.GetString(4));
                        return new WorkerToTableMap();
                    }

                    // Column 5 (FullName) is not read; the indices below follow the order of the
                    // res select list.
                    var primaryProfession = !r.IsDBNull(9) ? r.GetString(9) : string.Empty;
                    var professionNames = !r.IsDBNull(10) ? r.GetString(10) : string.Empty;
                    // Removes the primary profession from the full list by whole-name match:
                    // 'Welder^Fitter^Driver' with primary 'Fitter' becomes '^Welder^Driver^' and
                    // then 'Welder^Driver'.
                    var professions = ("^" + professionNames + "^").Replace("^" + primaryProfession + "^", "^").Trim('^');

                    var profileNames = !r.IsDBNull(11) ? r.GetString(11) : string.Empty;

                    return new WorkerToTableMap {
                        Id = r.GetInt32(0),
                        BirthYear = !r.IsDBNull(1) ? r.GetInt32(1) : 0,
                        BirthDate = !r.IsDBNull(2) ? r.GetDateTime(2).ToString("dd.MM.yyyy") : string.Empty,
                        IsTemporarilyAbsent = !r.IsDBNull(3) ? r.GetBoolean(3) : false,
                        Number = !r.IsDBNull(4) ? r.GetString(4) : string.Empty,
                        Name = !r.IsDBNull(6) ? r.GetString(6) : string.Empty,
                        SecondName = !r.IsDBNull(7) ? r.GetString(7) : string.Empty,
                        ThirdName = !r.IsDBNull(8) ? r.GetString(8) : string.Empty,
                        PrimaryProfession = primaryProfession,
                        ProfessionsList = professions,
                        ProfilesList = profileNames,
                        ProfessionsString = professions.Replace('^', ','),
                        ProfilesString = profileNames.Replace('^', ','),
                        SubdivisionId = !r.IsDBNull(12) ? r.GetInt32(12) : 0,
                        SubdivisionName = !r.IsDBNull(13) ? r.GetString(13) : string.Empty,
                        WorkShiftId = !r.IsDBNull(14) ? r.GetInt32(14) : 0,
                        WorkShiftName = !r.IsDBNull(15) ? r.GetString(15) : string.Empty,
                        Email = !r.IsDBNull(16) ? r.GetString(16) : string.Empty
                    };
            })
                // skip the total count row
                .Skip(1);

            // Enumerating here makes sure the mapper has run over every record, so totalCount
            // holds the parsed count by the time the tuple is built.
            foreach (var workerDescriptor in workerDescriptors) {
                data.AddLast(workerDescriptor);
            }

            return new System.Tuple<int, LinkedList<WorkerToTableMap>>(totalCount, data);
        }
    }
}
