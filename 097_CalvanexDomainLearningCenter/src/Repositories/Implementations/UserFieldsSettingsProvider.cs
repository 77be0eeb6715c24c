using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.NotPersisted;
using JALNOTIX.Core.Data;
using ServiceStack.Text;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the employee field settings that <see cref="UserConfiguration"/> stores in the node's
    /// setting table; with none stored every field has the default settings (nothing required).
    /// </summary>
    public class UserFieldsSettingsProvider : IUserFieldsSettingsProvider
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public UserFieldsSettingsProvider(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public UserFieldsSettings Fetch()
        {
            var json = _nativeDbConnection.GetList("SELECT value FROM setting WHERE id = @id",
                    new Dictionary<string, object> { { "id", UserConfiguration.UserFieldsSettingsKey } },
                    r => r.IsDBNull(0) ? null : r.GetString(0))
                .FirstOrDefault();
            return string.IsNullOrWhiteSpace(json)
                ? new UserFieldsSettings()
                : JsonSerializer.DeserializeFromString<UserFieldsSettings>(json) ?? new UserFieldsSettings();
        }
    }
}
