/*
 * Key–value pair for a configuration setting, with both the key and the value as strings.
 */
namespace Calvanex.Briefing.Domain.NotPersisted
{
    public class CalvanexConfigurationSetting
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
