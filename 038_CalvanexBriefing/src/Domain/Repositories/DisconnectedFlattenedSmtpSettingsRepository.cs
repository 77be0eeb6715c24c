/*
 * Reads the id and transport type of one SMTP settings row by id, fetching both as a single
 * delimited string and splitting it with SplitEntityOnProperties.
 */
using System;
using System.Linq;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Core.Cluster.Local;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedFlattenedSmtpSettingsRepository : BaseDisconnectedEntityRepository<FlattenedSmtpSettings>, IReadOnlyByIdDisconnectedEntityRepository<FlattenedSmtpSettings, int>
    {
        public DisconnectedFlattenedSmtpSettingsRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "SmtpSettings")
        {
        }

        public FlattenedSmtpSettings GetBy(int id)
        {
            string sqlCommand = $"SELECT (Id || '{DELIMITER}' || TransportType) AS Col FROM {_table} WHERE Id = {id}";

            string entityString = _nativeDbConnection.GetList(sqlCommand).FirstOrDefault();
            // No matching row yields null rather than an exception.
            if (entityString == null)
                return null;

            string[] entityProperties = SplitEntityOnProperties(entityString);
            TransportType type;
            // If the stored text is not a TransportType name, TryParse leaves type at the enum's
            // default value instead of throwing.
            Enum.TryParse(entityProperties[1], out type);

            return new FlattenedSmtpSettings()
            {
                Id = int.Parse(entityProperties[0]),
                TransportType = type
            };
        }
    }
}
