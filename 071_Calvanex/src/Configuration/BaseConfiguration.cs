using System;

namespace Calvanex.Configuration
{
  /// <summary>
  /// The node's base settings in the Setting table (Config.Get/Set): the port its briefing web
  /// server listens on, the activation state the activation managers keep (key, number, attempts,
  /// last activation), when the node was installed and last updated, and the state of an update
  /// job started from the UI. Keys as the stored port's ("briefing/briefing-port").
  /// </summary>
  [SettingsContainer]
  public class BaseConfiguration
  {
    [ConfigKey("briefing/briefing-port")]
    public int BriefingPort { get; set; }

    [ConfigKey("briefing/activation-key")]
    public string ActivationKey { get; set; }

    [ConfigKey("briefing/activation-number")]
    public int ActivationNumber { get; set; }

    [ConfigKey("briefing/activation-attempt")]
    public int ActivationAttempt { get; set; }

    [ConfigKey("briefing/last-activation")]
    public DateTime LastActivation { get; set; }

    [ConfigKey("briefing/installation-time")]
    public DateTime InstallationTime { get; set; }

    [ConfigKey("briefing/last-update")]
    public DateTime LastUpdate { get; set; }

    [ConfigKey("briefing/job-from-ui-start")]
    public bool JobFromUIStart { get; set; }

    [ConfigKey("briefing/job-status")]
    public bool JobStatus { get; set; }

    [ConfigKey("briefing/job-message")]
    public string JobMessage { get; set; }

    [ConfigKey("briefing/catalogue-timestamp")]
    public DateTime CatalogueTimeStamp { get; set; }
  }
}
