/*
 * Reads, inserts and updates the links between professions and briefings in Briefing___Profession,
 * including each briefing's customizable type. Both public GetAll overloads build SQL with five
 * separator-joined fields and pass it to the private GetAll(string), which holds the only row
 * mapper. Insert and Update send one statement per entity through ExecuteWithBatch.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Repositories.Interfaces;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.NotPersisted;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedProfessionBriefingReferecneRepository 
        : BaseDisconnectedEntityRepository<ProfessionBriefingReference>,
            IDisconnectedProfessionBriefingReferenceRepository
    {
        public DisconnectedProfessionBriefingReferecneRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Briefing___Profession") {

        }
        
        public ICollection<ProfessionBriefingReference> GetAll()
        {
            // DISTINCT collapses rows whose five fields are identical. There is no join to
            // profession here, so links are returned whatever the profession's state.
            string sql = $@"
SELECT DISTINCT (
    COALESCE(bp.ProfessionId::text, 'empty') || '{StringSeparator}' ||
    COALESCE(bp.BriefingId::text, 'empty') || '{StringSeparator}' ||
    COALESCE(bp.Period::text, 'empty') || '{StringSeparator}' ||
    COALESCE(bp.IsPrimary::text, 'empty') || '{StringSeparator}' ||
    COALESCE(b.CustomizableBriefingType::text, 'empty')
) AS VALUE
FROM {this._table} bp
JOIN briefing b ON bp.BriefingId = b.Id
";

            return GetAll(sql);
        }

        public ICollection<ProfessionBriefingReference> GetAll(ProfessionBriefingReferenceParams @params)
        {
            // A null params object throws instead of returning all rows. The parameterless GetAll
            // covers that case.
            if (@params == null)
            {
                throw new ArgumentException();
            }

            // The four id conditions exclude each other. ProfessionId alone, BriefingId alone, or
            // both are used as given. ProfessionIds is used only when both single ids are 0, so
            // ProfessionId 4 with a list filters on 4 only. Negative ids match none of the
            // conditions and add no id filter.
            string whereSql = string.Empty;
            if (@params?.ProfessionId > 0 && @params.BriefingId == 0)
            {
                whereSql = $" WHERE bp.ProfessionId = {@params.ProfessionId}";
            }
            if (@params?.BriefingId > 0 && @params.ProfessionId == 0)
            {
                whereSql = $" WHERE bp.BriefingId = {@params.BriefingId}";
            }
            if (@params?.BriefingId > 0 && @params.ProfessionId > 0)
            {
                whereSql = $" WHERE bp.BriefingId = {@params.BriefingId} AND bp.ProfessionId = {@params.ProfessionId}";
            }
            if (@params?.ProfessionIds?.Count() > 0 && @params?.BriefingId == 0 && @params?.ProfessionId == 0)
            {
                whereSql = $" WHERE bp.ProfessionId IN ({string.Join<int>(",", @params.ProfessionIds)})";
            }

            // Main keeps primary links and Secondary keeps non-primary ones. Any other
            // RelationType adds no condition. Each condition starts with WHERE or AND, depending
            // on whether a clause already exists.
            if (@params.RelationType == RelationType.Main)
            {
                whereSql += $"{(string.IsNullOrEmpty(whereSql) ? " WHERE " : " AND ")}bp.IsPrimary = true";
            }
            if (@params.RelationType == RelationType.Secondary)
            {
                whereSql += $"{(string.IsNullOrEmpty(whereSql) ? " WHERE " : " AND ")}bp.IsPrimary = false";
            }
            // Requires both the briefing and the profession to be active. This is why the query
            // below joins profession.
            if (@params.OnlyActive)
            {
                whereSql += $"{(string.IsNullOrEmpty(whereSql) ? " WHERE " : " AND ")}b.IsActive = true AND p.IsActive = true";
            }


            // The inner join on profession also drops links whose profession row does not exist.
            string sql = $@"
SELECT DISTINCT (
    COALESCE(bp.ProfessionId::text, 'empty') || '{StringSeparator}' ||
    COALESCE(bp.BriefingId::text, 'empty') || '{StringSeparator}' ||
    COALESCE(bp.Period::text, 'empty') || '{StringSeparator}' ||
    COALESCE(bp.IsPrimary::text, 'empty') || '{StringSeparator}' ||
    COALESCE(b.CustomizableBriefingType::text, 'empty')
) AS VALUE
FROM {this._table} bp
JOIN briefing b ON bp.BriefingId = b.Id 
JOIN profession p ON bp.ProfessionId = p.Id
{whereSql}
";


            return GetAll(sql);
        }

        public void Insert(params ProfessionBriefingReference[] entities)
        {
            // One INSERT per entity. IsPrimary is rendered as True or False.
            this.ExecuteWithBatch(entities, e => $"INSERT INTO {this._table} (ProfessionId, BriefingId, Period, IsPrimary) VALUES ({e.ProfessionId}, {e.BriefingId}, {e.Period}, {e.IsPrimary})");
        }

        public void Update(params ProfessionBriefingReference[] entities)
        {
            // Rows are matched by the ProfessionId and BriefingId pair, and only Period and
            // IsPrimary change.
            this.ExecuteWithBatch(entities, e => $"UPDATE {this._table} SET Period = {e.Period}, IsPrimary = {e.IsPrimary} WHERE ProfessionId = {e.ProfessionId} AND BriefingId = {e.BriefingId}");
        }

        /// <summary>
        /// Enum.Parse reads the type column's text. A NULL type becomes the default enum value.
        /// Schedule links always get Period 0, whatever is stored. For any other type, a NULL
        /// Period arrives as 'empty' and int.Parse throws. A NULL IsPrimary reads as false.
        /// </summary>
        private ICollection<ProfessionBriefingReference> GetAll(string sql)
        {

            return this.GetAll(sql,
                properties =>
                {
                    var type = properties[4] != "empty" ? (CustomizableBriefingType)Enum.Parse(typeof(CustomizableBriefingType), properties[4]) : default(CustomizableBriefingType);
                    return new ProfessionBriefingReference
                    {
                        ProfessionId = int.Parse(properties[0]),
                        BriefingId = int.Parse(properties[1]),
                        Period = type == CustomizableBriefingType.Schedule ? 0 : int.Parse(properties[2]),
                        IsPrimary = properties[3] != "empty" ? properties[3] == "true" : false
                    };
                });
        }
    }
}
