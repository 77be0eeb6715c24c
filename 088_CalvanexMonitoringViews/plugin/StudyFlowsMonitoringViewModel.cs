using System;

namespace Calvanex.Monitoring.ViewModels
{
    /// <summary>
    /// The study flows monitoring page: the chosen flow, its training request form, the employee
    /// table's status filters and which of its actions it offers.
    /// </summary>
    public class StudyFlowsMonitoringViewModel
    {
        public Guid StudyFlowId { get; set; }

        public string StudyFlowName { get; set; }

        public DateTime? ContractDate { get; set; }

        public string ContractNumber { get; set; }

        public string RequestNumber { get; set; }

        public string FullNameContact { get; set; }

        public string AppointmentContact { get; set; }

        public string EmailContact { get; set; }

        public string PhoneNumberContact { get; set; }

        public StudyFlowTimeStatus TimeStatus { get; set; }

        public StudyFlowProfileStatus ProfileStatus { get; set; }

        public bool AllowGenerateReport { get; set; }

        public bool AllowProtocolNumerator { get; set; }
    }
}
