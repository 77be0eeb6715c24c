/*
 * Reads the current SMTP settings over its own PostgreSQL connection. The configuration setting
 * briefing/current-smtp-settings holds the Id of a settings record, and that record is then
 * loaded.
 */
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories;
using Calvanex.Core;
using Calvanex.Core.Data;
using JALNOTIX.Core.Data;
using System.Data;
using Npgsql;

namespace Calvanex.Briefing.Domain
{
    public class DefaultSmtpSettingsProvider : ISmtpSettingsProvider
    {
        public FlattenedSmtpSettings GetCurrent()
        {
            FlattenedSmtpSettings result;
            using (var cn = CreateConnection())
            {
                cn.Open();
                var connectionProvider = new NativeDbConnectionBasedOnDbConection(cn);
                var configurationSettingRepo = new DisconnectedCalvanexConfigurationSettingRepository(connectionProvider);
                var flattenedSmtpSettingsRepo = new DisconnectedFlattenedSmtpSettingsRepository(connectionProvider);
                var currentSmtpSettingsId = configurationSettingRepo.GetAll(new CalvanexConfigurationSettingFilter { Ids = new[] { "briefing/current-smtp-settings" } })
                    .FirstOrDefault(e => e.Id == "briefing/current-smtp-settings");
                int currentSmtpSettingsIdAsInt;
                // Returns null when the setting is missing, blank or not an integer; for example,
                // the value 5 loads record 5, while abc yields null.
                result = !string.IsNullOrWhiteSpace(currentSmtpSettingsId?.Value) && int.TryParse(currentSmtpSettingsId.Value, out currentSmtpSettingsIdAsInt)
                    ? flattenedSmtpSettingsRepo.GetBy(currentSmtpSettingsIdAsInt)
                    : null;
            }
            return result;
        }

        private static IDbConnection CreateConnection()
        {
            // Uses the default connection string of the Calvanex provider; the caller's using
            // block disposes the connection.
            var cs = new PostgreSqlConnectionStringProviderFactory("Calvanex").CreateProvider("(default)");
            return new NpgsqlConnection(cs.ConnectionString);
        }
    }
}
