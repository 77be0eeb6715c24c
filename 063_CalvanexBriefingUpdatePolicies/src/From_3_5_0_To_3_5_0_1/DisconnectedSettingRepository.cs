/*
 * Reads and inserts rows of the Setting table through a native database connection instead of
 * mapped entities. GetAll builds a single query that joins Id and Value into one column separated
 * by a marker, with an optional filter on Id, and passes a callback that turns each row's parts
 * into a Settings object. Insert writes all three fields as quoted literals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_5_0_To_3_5_0_1
{
    public class Settings
    {
        public string Id { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
    }


    public class SettingFilter
    {
        public string[] Ids { get; set; }
    }

    public class DisconnectedSettingRepository : BaseDisconnectedEntityRepository<Settings>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<Settings, SettingFilter>
    {
        /// <inheritdoc />
        public DisconnectedSettingRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Setting") {}

        /// <inheritdoc />
        public ICollection<Settings> GetAll(SettingFilter filter)
        {
            // COALESCE writes 'empty' in place of a null Value, and the callback turns that back
            // into an empty string, so a stored value of "empty" also reads back as empty; Type is
            // never read and stays null.
            var query =  $"SELECT (Id || '#*#' || COALESCE(Value::text, 'empty')) AS Col FROM {_table}";

            // A null filter or an empty Ids array leaves the query unfiltered, so every row is
            // returned.
            if (filter?.Ids != null && filter.Ids.Length > 0)
            {
                query = $"{query} WHERE Id IN ({string.Join(",", filter.Ids.Select(e => $"'{EscapeSql(e)}'"))})";
            }

            return GetAll(query, properties =>
                new Settings { Id = properties[0], Value = properties[1] != "empty" ? properties[1] : string.Empty });
        }

        public void Insert(Settings s)
        {
            _nativeDbConnection.ExecuteUpdate(
                $"INSERT INTO {_table} (Id, Value, Type) VALUES ('{EscapeSql(s.Id)}', '{EscapeSql(s.Value)}', '{EscapeSql(s.Type)}');");
        }

        /// <summary>
        /// Single quotes are doubled so that values can sit inside SQL literals; a null input stays
        /// null and is interpolated as '' in Insert.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
