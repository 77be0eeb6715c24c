/*
 * MonitoringFinishProfile adds a finish time to EmployeeProfileAction, and
 * MonitoringFinishProfiles wraps a collection of them.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.ProfileResults
{
    public class MonitoringFinishProfile : EmployeeProfileAction
    {
        public DateTime FinishDateTime { get; set; }
    }

    public class MonitoringFinishProfiles
    {
        public ICollection<MonitoringFinishProfile> Profiles { get; set; }
    }
}
