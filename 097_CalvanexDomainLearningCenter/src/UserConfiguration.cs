using Calvanex.Configuration;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The node's employee field settings, stored by Config as one setting: the JSON of
    /// <see cref="NotPersisted.UserFieldsSettings"/> keyed by field name.
    /// </summary>
    [SettingsContainer]
    public class UserConfiguration
    {
        [ConfigKey(UserFieldsSettingsKey)]
        public string UserFieldsSettings { get; set; }

        /// <summary>
        /// The setting's id, for readers that take it straight from the setting table.
        /// </summary>
        public const string UserFieldsSettingsKey = "calvanex/config-user/fields-settings";
    }
}
