/*
 * Reads briefing test results for the UI as MaterialModel rows with one hand-built PostgreSQL
 * query. GetAll turns the optional filter into a list of WHERE conditions and extra joins, appends
 * them to a fixed SELECT over the table named in the constructor, and maps each reader row by
 * column position. Worker, subdivision and briefing rows are inner-joined, so a result lacking any
 * of them is not returned, while the login result and primary profession are left-joined and may
 * be null. The two Set helpers turn the stored briefing type into the model's material type and
 * its profession flag, and EscapeLiteral doubles quotes in the name lists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.UI;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Представляет хранимый в PostgreSQL механизм, предоставляющий доступ к сущности UI-класса MaterialModel,
    /// относящийся к результатам тестирования, и не являющийся устойчивым к следующим обращениям: 
    /// применяются отображаемые параметры фильтрации для заранее создаваемых подклассов сущности-класса BriefingTestResult.
    /// </summary>
    public class DisconnectedFilterBriefingTestResultRepository : BaseDisconnectedEntityRepository<MaterialModel>, IReadOnlyDisconnectedEntityRepositoryWithParams<MaterialModel, Repositories.Params.BriefingTestResultParams>
    {
        /// <summary>
        /// Взаимодействует с нативным соединением с БД <paramref name="nativeDbConnection"/>.
        /// Работает на основе хранимых в БД представлений.
        /// </summary>
        /// <param name="nativeDbConnection">Нативное соединение с БД.</param>
        public DisconnectedFilterBriefingTestResultRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "BriefingTestResult")
        {
            // Do nothing.
        }

        /// <summary>
        /// Builds the SQL text from the filter, runs it once and returns a fully materialized list.
        /// The params object itself must not be null, because its Filter is read without a check.
        /// </summary>
        public ICollection<MaterialModel> GetAll(Repositories.Params.BriefingTestResultParams @params)
        {
            // Conditions are later joined with " AND " and the extra joins with spaces. Both are
            // emitted only when Filter is non-null and NotEmpty; otherwise the query has no WHERE
            // clause at all.
            var filters = new Collection<string>();
            var joins = new Collection<string>();
            // This is always the first condition, so the AND-join never starts with an empty item.
            filters.Add("btr.WorkerId is not null");

            if (@params.Filter != null && @params.Filter.NotEmpty())
            {
                if (@params.Filter.IsPassed)
                {
                    filters.Add("btr.IsPassed = true");
                }

                if (@params.Filter.Start.HasValue)
                {
                    // Bounds are inclusive and compared at second precision through a text literal
                    // in the form "yyyy-MM-dd HH:mm:ss".
                    filters.Add(string.Format("btr.ActualDate >= '{0}'", @params.Filter.Start.Value.ToString("yyyy-MM-dd HH:mm:ss")));
                }

                if (@params.Filter.End.HasValue)
                {
                    filters.Add(string.Format("btr.ActualDate <= '{0}'", @params.Filter.End.Value.ToString("yyyy-MM-dd HH:mm:ss")));
                }

                if (@params.Filter.BriefingTypes != null && @params.Filter.BriefingTypes.Any())
                {
                    // Enum member names are written as quoted literals, the same names that
                    // Enum.Parse reads back from column 3.
                    filters.Add(string.Format("btr.BriefingType in ({0})", string.Join(", ", @params.Filter.BriefingTypes.ToList().Select(e => string.Format("'{0}'", e.ToString())))));
                }

                var isNotEmptyWorkerFullNames = @params.Filter.WorkerFullNames != null && @params.Filter.WorkerFullNames.Any();
                var isNotEmptyFilterSubdivisionId = @params.Filter.SubdivisionId.HasValue;
                var isNotEmptyFilterSubdivisionsIds = @params.Filter.SubdivisionsIds != null && @params.Filter.SubdivisionsIds.Any();
                var isNotEmptyFilterWorkShiftsIds = @params.Filter.WorkShiftsIds != null && @params.Filter.WorkShiftsIds.Any();
                if (isNotEmptyWorkerFullNames || isNotEmptyFilterSubdivisionId || isNotEmptyFilterSubdivisionsIds || isNotEmptyFilterWorkShiftsIds)
                {
                    if (isNotEmptyWorkerFullNames)
                    {
                        // Rebuilds the full name the same way the SELECT does: SecondName, a
                        // space, Name, then a space and ThirdName only when ThirdName is
                        // non-empty. A match must be exact. For SecondName "A", Name "B" and an
                        // empty ThirdName, the expression is "A B", and the list X, Y becomes IN
                        // ('X', 'Y').
                        filters.Add(string.Format(@"(((w.SecondName||' ')||w.Name)||cast(case when (w.ThirdName is not null) and w.ThirdName<>'' then (' '||w.ThirdName) else '' end as TEXT)) IN ('{0}')", string.Join("', '", @params.Filter.WorkerFullNames.Select(e => EscapeLiteral(e)))));
                    }

                    if (isNotEmptyFilterSubdivisionId)
                    {
                        filters.Add(string.Format(@"w.SubdivisionId = {0}", @params.Filter.SubdivisionId));
                    }

                    if (isNotEmptyFilterSubdivisionsIds)
                    {
                        // Ids are written as quoted literals, so [3, 5] becomes IN ('3', '5').
                        filters.Add(string.Format(@"w.SubdivisionId IN ('{0}')", string.Join("', '", @params.Filter.SubdivisionsIds)));
                    }

                    if (isNotEmptyFilterWorkShiftsIds)
                    {
                        filters.Add(string.Format(@"w.WorkShiftId IN ('{0}')", string.Join("', '", @params.Filter.WorkShiftsIds)));
                    }
                }

                if (@params.Filter.ProfessionNames != null && @params.Filter.ProfessionNames.Any())
                {
                    var professions = string.Join(", ", @params.Filter.ProfessionNames.ToList().Select(e => string.Format("'{0}'", EscapeLiteral(e))));
                    // Matches either a profession attached to the briefing (p) or the worker's
                    // primary profession (p1), so both aliases need the joins added below.
                    filters.Add(string.Format(@"(p.Name in ({0}) or p1.Name in ({1}))", professions, professions));
                    // Briefing___Profession can give several rows per result. The profession
                    // columns are not selected, so SELECT DISTINCT collapses these rows back into
                    // one.
                    joins.Add(@"
left join (SELECT DISTINCT * FROM Briefing___Profession) bp on b.Id = bp.BriefingId
left join Profession p on bp.ProfessionId = p.Id");
                }

                if (@params.Filter.BriefingNames != null && @params.Filter.BriefingNames.Any())
                {
                    var briefingNames = string.Join(", ", @params.Filter.BriefingNames.ToList().Select(e => string.Format("'{0}'", EscapeLiteral(e))));
                    filters.Add(string.Format(@"b.Name in ({0})", briefingNames));
                }
            }

            var sql =
                string.Format(@"
SELECT DISTINCT
    btr.id,
    btr.Evidence,
    btr.ActualDate,
    btr.BriefingType,
    btr.WorkerId,
    b.Name,
    w.SecondName || ' ' || w.Name || COALESCE((' ' || w.ThirdName)::text, ''),
    w.BirthYear,
    w.BirthDate,
    w.Number,
    s.Name,
    s.OrderInSubdivisionsStructure,
    p1.Name,
    CASE WHEN l.id is not null THEN COALESCE(l.Evidence, '') ELSE NULL END AS Evidence,
    p1.alternativename,
    b.AlternativeName,
    btr.MaterialsNames
FROM 
{0} btr 
inner join Worker w on w.Id = btr.WorkerId 
inner join subdivision s on w.SubdivisionId = s.Id
inner join Briefing b on b.Id = btr.BriefingId
left join loginresult l on btr.loginid = l.id
left join professionreference pr on pr.workerid = btr.WorkerId and pr.isprimary = true
left join profession p1 on p1.id = pr.professionid ", _table)
                + (@params.Filter != null && @params.Filter.NotEmpty() ? " " + string.Join(" ", joins) + " where " + string.Join(" AND ", filters) : string.Empty) + ";";

            // Column positions in the reader follow the SELECT list: 0 id, 1 evidence, 2 date, 3
            // type, 4 worker, 5 briefing name, 6 full name, 7 to 11 worker and subdivision data,
            // 12 profession, 13 login evidence, 14 and 15 alternative names, 16 materials.
            return _nativeDbConnection
                .GetList(sql, (IDataReader reader) =>
                {
                    // A NULL type becomes the enum's zero value, which the Set helpers then map or
                    // reject like any other value. Enum.Parse throws on a name that is not a
                    // member.
                    var type = !reader.IsDBNull(3) ? (BriefingType)Enum.Parse(typeof(BriefingType), reader.GetString(3)) : new BriefingType();
                    var professionName = string.Empty;
                    var briefingName = string.Empty;
                    // MaterialsNames is deserialized only when it is present and not blank. Its
                    // instruction names go to AttachedInstructionsNames and its briefing names go
                    // to AttachedBriefingsNames, each joined with ", ".
                    if (!reader.IsDBNull(16))
                    {
                        var rawMaterial = reader.GetString(16);
                        if (!string.IsNullOrWhiteSpace(rawMaterial))
                        {
                            var attachedMaterials = NotPersisted.AttachedMaterials.Deserialize(rawMaterial);
                            professionName = string.Join(", ", attachedMaterials.InstructionsNames);
                            briefingName = string.Join(", ", attachedMaterials.BriefingsNames);
                        }
                    }
                    // Column 6 is trimmed because the SELECT's COALESCE leaves a trailing space
                    // when ThirdName is an empty string. LoginEvidence is null when no login row
                    // exists, and empty when a login exists without evidence. PrimaryProfession
                    // prefers the alternative name (14) but only when a primary profession name
                    // (12) exists.
                    return new MaterialModel(!reader.IsDBNull(2) ? reader.GetDateTime(2) : new DateTime())
                    {
                        MaterialId = reader.GetInt32(0),
                        MaterialEvidence = !reader.IsDBNull(1) ? reader.GetString(1) : string.Empty,
                        WorkerId = !reader.IsDBNull(4) ? reader.GetInt32(4) : 0,
                        WorkerFullName = !reader.IsDBNull(6) ? reader.GetString(6).Trim() : string.Empty,
                        BirthYear = !reader.IsDBNull(7) ? reader.GetInt32(7) : 0,
                        BirthDate = !reader.IsDBNull(8) ? reader.GetDateTime(8).ToString("dd.MM.yyyy") : string.Empty,
                        Number = !reader.IsDBNull(9) ? reader.GetString(9) : string.Empty,
                        LoginEvidence = !reader.IsDBNull(13) ? reader.GetString(13) : null,
                        PrimaryProfession = !reader.IsDBNull(12) ? !reader.IsDBNull(14) ? reader.GetString(14) : reader.GetString(12) : string.Empty,
                        Subdivision = !reader.IsDBNull(10) ? reader.GetString(10) : string.Empty,
                        MaterialName = !reader.IsDBNull(5) ? reader.GetString(5) : string.Empty,
                        AlternativeMaterialName = !reader.IsDBNull(15) ? reader.GetString(15) : string.Empty,
                        OrderInSubdivisionsStructure = !reader.IsDBNull(11) ? reader.GetInt32(11) : 0,
                        MaterialType = SetMaterialType(type),
                        IsProfessionAssociatedBriefing = SetIsProfessionAssociatedBriefing(type),
                        AttachedBriefingsNames = briefingName,
                        AttachedInstructionsNames = professionName
                    };
                })
                .ToList();
        }

        /// <summary>
        /// Doubles single quotes so that a value can sit inside a SQL literal: a'b becomes a''b.
        /// Null becomes an empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Types that are not listed throw, which aborts the whole GetAll call for that row set.
        /// </summary>
        private MaterialType SetMaterialType(BriefingType type)
        {
            switch (type)
            {
                case BriefingType.Directed:
                case BriefingType.DirectedInstructionSet:
                    return MaterialType.DirectedBriefing;

                case BriefingType.Primary:
                    return MaterialType.PrimaryBriefing;

                case BriefingType.Repeated:
                    return MaterialType.RepeatedBriefing;

                case BriefingType.Unscheduled:
                case BriefingType.UnscheduledInstructionSet:
                case BriefingType.UnscheduledInstructionSetWithTest:
                    return MaterialType.UnscheduledBriefing;

                default:
                    throw new InvalidOperationException(string.Format("Unexpected briefing type: {0}", type));
            }
        }

        /// <summary>
        /// Only the Primary, Repeated and Unscheduled types count as profession-associated; the
        /// directed and instruction-set types do not.
        /// </summary>
        private bool SetIsProfessionAssociatedBriefing(BriefingType type)
        {
            switch (type)
            {
                case BriefingType.Directed:
                case BriefingType.UnscheduledInstructionSet:
                case BriefingType.DirectedInstructionSet:
                case BriefingType.UnscheduledInstructionSetWithTest:
                    return false;

                case BriefingType.Primary:
                case BriefingType.Repeated:
                case BriefingType.Unscheduled:
                    return true;

                default:
                    throw new InvalidOperationException(string.Format("Unexpected briefing type: {0}", type));
            }
        }
    }
}
