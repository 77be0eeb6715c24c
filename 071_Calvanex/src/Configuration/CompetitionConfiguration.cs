using System;

namespace Calvanex.Configuration
{
    /// <summary>
    /// The node's competition settings in the Setting table (Config.Get/Set): whether a competition
    /// is running and on which material. The competition plug-in keeps them; materials in a running
    /// competition are not deleted.
    /// </summary>
    [SettingsContainer]
    public class CompetitionConfiguration
    {
        [ConfigKey("competition/active")]
        public bool Active { get; set; }

        [ConfigKey("competition/material-guid")]
        public Guid MaterialGuid { get; set; }
    }
}
