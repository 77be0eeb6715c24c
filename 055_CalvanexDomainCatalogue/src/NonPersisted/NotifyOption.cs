/*
 * Who receives a notification: everyone, supervisors, employees or no one, with display names from
 * the NotifyOptions resources and fixed values from 0 to 3; All is the default 0.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.NonPersisted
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
        NoOne = 3,
    }
}
