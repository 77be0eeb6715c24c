/*
 * System event codes grouped by hundreds: 1xx for system install and update, 2xx for employees,
 * 3xx for courses, 4xx for protocol and 5xx for archive changes. Display names come from the
 * SystemEventLog resources, and codes are fixed, so existing numbers must not change.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.NonPersisted
{
    public enum SystemEventType
    {
        [Display(Name = "SystemInstall", ResourceType = typeof(SystemEventLog))]
        SystemInstall = 100,

        [Display(Name = "SystemUpdate", ResourceType = typeof(SystemEventLog))]
        SystemUpdate = 110,

        [Display(Name = "CreateEmployee", ResourceType = typeof(SystemEventLog))]
        CreateEmployee = 200,

        [Display(Name = "DeleteEmployee", ResourceType = typeof(SystemEventLog))]
        DeleteEmployee = 250,

        /// <summary>
        /// The member is MassDeleteEmployees but its resource key is MassDeleteEmployee; renaming
        /// either one must keep the key matching the resources.
        /// </summary>
        [Display(Name = "MassDeleteEmployee", ResourceType = typeof(SystemEventLog))]
        MassDeleteEmployees = 260,

        [Display(Name = "CreateCourse", ResourceType = typeof(SystemEventLog))]
        CreateCourse = 300,

        [Display(Name = "DownloadCourses", ResourceType = typeof(SystemEventLog))]
        DownloadCourses = 310,

        [Display(Name = "DeleteCourse", ResourceType = typeof(SystemEventLog))]
        DeleteCourse = 320,

        [Display(Name = "MassDeleteCourses", ResourceType = typeof(SystemEventLog))]
        MassDeleteCourses = 330,

        /// <summary>
        /// UpdateCourse and the two PrimaryInstall codes after it carry no Display attribute, so no
        /// localized name is attached to them.
        /// </summary>
        UpdateCourse = 340,

        PrimaryInstallCourse = 350,

        PrimaryInstallCommercialCourse = 360,

        [Display(Name = "ProtocolChange", ResourceType = typeof(SystemEventLog))]
        ProtocolChange = 400,

        [Display(Name = "ArchiveChange", ResourceType = typeof(SystemEventLog))]
        ArchiveChange = 500
    }
}
