/*
 * Reads, inserts and updates companies in the CachedCompanies table with hand-built SQL. GetAll
 * turns optional CachedCompanyNamesFilter arguments into a WHERE clause, reads each row as one
 * concatenated text value and rebuilds the schema objects. Insert fills each entity's Id from the
 * generated key, and Update sends statements in groups through ExecuteBatch. Text placed directly
 * into SQL passes through EscapeLiteral first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedCachedCompanyRepository : BaseDisconnectedEntityRepository<CachedCompanySchema>, IDisconnectedCachedCompanyRepository,
        IReadOnlyDisconnectedEntityRepository<CachedCompanySchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedCompanySchema>,
        IDisconnectedEntityRepositoryWithUpdate<CachedCompanySchema>
    {
        public DisconnectedCachedCompanyRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedCompanies")
        {
        }

        public ICollection<CachedCompanySchema> GetAll(params object[] @params)
        {
            string whereSection = string.Empty;

            // Each filter can add an exact-name condition, an IN list, or both. All conditions
            // from all filters are joined with AND, so extra filters narrow the result. Arguments
            // of other types are ignored.
            if (@params.Any())
            {
                List<string> filtersConditions = new List<string>();
                foreach (var param in @params)
                {
                    if (param is CachedCompanyNamesFilter namesFilter && !string.IsNullOrEmpty(namesFilter.NameSearch))
                        filtersConditions.Add($"Name = '{EscapeLiteral(namesFilter.NameSearch)}'");
                    if (param is CachedCompanyNamesFilter allowedNamesFilter && allowedNamesFilter.AllowedCompaniesNames != null && allowedNamesFilter.AllowedCompaniesNames.Count > 0)
                    {
                        string allowedNamesStrings = String.Join(",", allowedNamesFilter.AllowedCompaniesNames.Select(x => $"'{EscapeLiteral(x)}'"));
                        filtersConditions.Add($"Name IN ({allowedNamesStrings})");
                    }
                }
                // When no argument yields a condition, whereSection stays empty and every company
                // is returned.
                if(filtersConditions.Count > 0)
                {
                    whereSection = $"WHERE {string.Join(" AND ", filtersConditions)}";
                }
            }

            // In PostgreSQL, || with a NULL operand gives NULL, so COALESCE keeps a missing Inn
            // from blanking the whole row value.
            var query = $@"SELECT (Id || '#*#' || Name || '#*#' || COALESCE(Inn, '')) AS Value FROM {_table} {whereSection}";
            return _nativeDbConnection.GetList(query)
                .Select(e =>
                {
                    var p = SplitEntityOnProperties(e);
                    return new CachedCompanySchema()
                    {
                        Id = int.Parse(p[0]),
                        Name = p[1],
                        INN = p[2] != "empty" ? p[2] : null,
                    };
                })
                .ToList();
        }

        public void Insert(params CachedCompanySchema[] entities)
        {
            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    { "@name", entity.Name ?? string.Empty },
                    { "@inn", entity.INN ?? string.Empty },
                };

                // Null Name or INN is sent as an empty string, and the generated key is written
                // back onto the entity.
                entity.Id = _nativeDbConnection.UniqueResult(
                    $"INSERT INTO {_table} (Name, Inn) VALUES (@name, COALESCE(@inn, '')) RETURNING id;", arguments);
            }
        }

        public void Update(params CachedCompanySchema[] entities)
        {
            // Entities are handed to ExecuteBatch with a group size of 10. Each statement is built
            // by the lambda, with its values inlined as escaped literals.
            ExecuteBatch(entities, 10,
                (e) => $"UPDATE {_table} SET Name = '{EscapeLiteral(e.Name)}', Inn = '{EscapeLiteral(e.INN)}' WHERE Id = {e.Id}"
            );
        }

        /// <summary>
        /// Doubles single quotes so that it's becomes it''s inside a quoted SQL literal; a null
        /// value stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
