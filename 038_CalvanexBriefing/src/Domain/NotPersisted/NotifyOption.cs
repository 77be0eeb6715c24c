/*
 * Notification targets: everyone (0), supervisors (1), employees (2) or no one (3). Display names
 * come from NotifyOptions resources. The values are sequential, not flags.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.I18N.Briefing;

namespace Calvanex.Briefing.Domain.NotPersisted
{
    public enum NotifyOption
    {
        [Display(ResourceType = typeof(NotifyOptions), Name = "All")]
        All = 0,

        [Display(ResourceType = typeof(NotifyOptions), Name = "Supervisors")]
        Supervisors = 1,

        [Display(ResourceType = typeof(NotifyOptions), Name = "Employees")]
        Employees = 2,

        [Display(ResourceType = typeof(NotifyOptions), Name = "NoOne")]
        NoOne = 3
    }
}
