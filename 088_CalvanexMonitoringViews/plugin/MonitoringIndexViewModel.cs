using System.Collections.Generic;
using System.Web.Mvc;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The monitoring page: the employee it is opened for, the report's range and order, the choices
    /// of its dialogs and which of its actions it offers.
    /// </summary>
    public class MonitoringIndexViewModel
    {
        public string ConcreteEmployeeId { get; set; }

        public string EmployeeFullName { get; set; }

        public bool AllEntities { get; set; }

        public int RangeBegin { get; set; }

        public int RangeEnd { get; set; }

        public IEnumerable<SelectListItem> OrderVariants { get; set; }

        public IEnumerable<SelectListItem> Groups { get; set; }

        public IEnumerable<SelectListItem> ResultTypes { get; set; }

        public bool AllowAssignedProfilesSynchronization { get; set; }

        public bool AllowGenerateReport { get; set; }

        public bool AllowProfileTags { get; set; }

        public bool AllowStudyFlow { get; set; }

        public bool AllowShiftProfiles { get; set; }

        public bool AllowFinishProfiles { get; set; }

        public bool AllowViewCourses { get; set; }

        public bool AllowCheckboxOnlyUnscheduledProfiles { get; set; }

        public bool IsInheritIndirectProfilesRole { get; set; }

        public bool IsEmpDynamicIdQrEnabled { get; set; }
    }
}
