using Calvanex.Configuration;

namespace Calvanex.Domain.LearningCenter
{
    /// <summary>
    /// The node's settings of employee fields in the Setting table (Config.Get/Set): per field name,
    /// whether it is shown, editable, required and transferred to another system, as JSON
    /// (read as UserFieldsSettings).
    /// </summary>
    [SettingsContainer]
    public class UserConfiguration
    {
        [ConfigKey("calvanex/user-fields-settings")]
        public string UserFieldsSettings { get; set; }
    }
}
