/*
 * Reads and writes Setting rows through plain SQL on a native connection. The update policies use
 * it to check for and store marker settings. A read packs Id and Value into one delimited column,
 * which the mapper receives as parts.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_5_0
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

    public class DisconnectedSettingRepository : BaseDisconnectedEntityRepository<Settings>, IReadOnlyDisconnectedEntityRepositoryWithParams<Settings, SettingFilter>
    {
        public DisconnectedSettingRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Setting")
        {
        }

        public ICollection<Settings> GetAll(SettingFilter filter)
        {
            // In PostgreSQL, concatenating NULL gives NULL, so a NULL Value becomes the text
            // empty, which the mapper reads back as an empty string. Type is never read.
            var selectWhat = string.Format("SELECT (Id || '{0}' || COALESCE(Value::text, 'empty')) AS Col FROM {1}", ElementDelimiter, _table);
            // A null filter, null Ids or an empty array selects every row. Otherwise each id is
            // quoted and escaped; for example, [a, o'k] gives WHERE Id IN ('a','o''k').
            if (filter != null && filter.Ids != null && filter.Ids.Length > 0)
            {
                selectWhat = string.Format("{0} WHERE Id IN ({1})",
                    selectWhat,
                    string.Join(",", filter.Ids.Select(e => string.Format("'{0}'", Escape(e)))));
            }

            return GetAll(
                selectWhat,
                (properties) => new Settings
                {
                    Id = properties[0],
                    Value = properties[1] == "empty" ? string.Empty : properties[1]
                });
        }

        /// <summary>
        /// A null field stays null through Escape and string.Format writes it as nothing, so it is
        /// stored as an empty string.
        /// </summary>
        public void Insert(Settings s)
        {
            _nativeDbConnection.ExecuteUpdate(string.Format("INSERT INTO {0} (Id, Value, Type) VALUES " +
                                                            "('{1}', " + // id
                                                            "'{2}', " + //value
                                                            "'{3}');", //type
                _table,
                Escape(s.Id),
                Escape(s.Value),
                Escape(s.Type)));
        }

        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
