/*
 * Holds one switch that turns monitoring of profile results on or off.
 */
namespace Calvanex.Domain.Catalogue.Entities {
    public class MonitoringServiceSettings {

        public virtual bool IsProfileResultsMonitoringActive { get; set; }
    }
}
