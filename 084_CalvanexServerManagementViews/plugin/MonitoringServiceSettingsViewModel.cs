/*
 * Pairs one monitoring switch with save feedback; the nullable SaveSuccess allows a third state
 * besides success and failure.
 */
namespace Calvanex.ServerManagement.ViewModels
{
    /// <summary>
    /// The monitoring service settings.
    /// </summary>
    public class MonitoringServiceSettingsViewModel
    {
        public bool IsProfileResultsMonitoringActive { get; set; }

        public string SaveMessage { get; set; }

        public bool? SaveSuccess { get; set; }
    }
}
