namespace Calvanex.Configuration
{
  /// <summary>
  /// The node's employee field settings in the Setting table (Config.Get/Set): a JSON object keyed
  /// by employee field name (Surname, Login, Snils...), each with its display, edit, required and
  /// transfer flags. Keys as BaseConfiguration's.
  /// </summary>
  [SettingsContainer]
  public class UserConfiguration
  {
    [ConfigKey("briefing/user-fields-settings")]
    public string UserFieldsSettings { get; set; }
  }
}
