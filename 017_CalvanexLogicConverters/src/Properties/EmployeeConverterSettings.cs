using System.Configuration;

namespace Calvanex.Logic.Properties
{
    /// <summary>
    /// Settings of the employee converters (application settings, overridable in the config file).
    /// </summary>
    public sealed class EmployeeConverterSettings : ApplicationSettingsBase
    {
        private static readonly EmployeeConverterSettings _default = (EmployeeConverterSettings)Synchronized(new EmployeeConverterSettings());

        public static EmployeeConverterSettings Default
        {
            get { return _default; }
        }

        /// <summary>
        /// Employees received from other sites are stored as anonymous ones.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool CreateAnonymousEmployee
        {
            get { return (bool)this["CreateAnonymousEmployee"]; }
        }
    }
}
