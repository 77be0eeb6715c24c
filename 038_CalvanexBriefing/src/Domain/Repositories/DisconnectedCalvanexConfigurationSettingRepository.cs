/*
 * Reads configuration settings from the Setting table, either all of them or only those with the
 * given ids. Each row is the id and value joined into one string, which is mapped back into a
 * CalvanexConfigurationSetting.
 */
using JALNOTIX.Core.Data;
using System.Collections.Generic;

using JALNOTIX.Core.Data.NHibernate;
using Calvanex.Briefing.Domain.NotPersisted;
using System.Linq;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class CalvanexConfigurationSettingFilter
    {
        public string[] Ids { get; set; }
    }

    public class DisconnectedCalvanexConfigurationSettingRepository : BaseDisconnectedEntityRepository<CalvanexConfigurationSetting>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<CalvanexConfigurationSetting, CalvanexConfigurationSettingFilter>
    {
        public DisconnectedCalvanexConfigurationSettingRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "Setting")
        {
        }

        public ICollection<CalvanexConfigurationSetting> GetAll(CalvanexConfigurationSettingFilter filter)
        {
            // A NULL Value is replaced with the marker 'empty', because in PostgreSQL a NULL
            // operand turns the whole || result into NULL. The mapper turns the marker back into
            // string.Empty, so a stored text of 'empty' also reads as empty.
            string sql = $"SELECT (Id || '{StringSeparator}' || COALESCE(Value::text, 'empty')) AS Col FROM {_table}";

            // A null filter, null Ids or an empty Ids array adds no WHERE clause, so every setting
            // is returned.
            if (filter?.Ids != null && filter.Ids.Length > 0)
            {
                // Each id is single-quoted with its quotes doubled. A null id becomes ''.
                sql = $"{sql} WHERE Id IN ({string.Join(",", filter.Ids.Select(e => $"'{e?.Replace("'", "''")}'"))})";
            }

            return this.GetAll(sql, p => new CalvanexConfigurationSetting
            {
                Id = p[0],
                Value = p[1] != "empty" ? p[1] : string.Empty
            });
        }
    }
}
