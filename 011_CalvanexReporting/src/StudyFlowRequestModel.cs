/*
 * Input for a request tied to one study flow: the selected employees, the sort direction and the
 * request, contract and contact details. EmployeeIds starts empty, so callers can add to it
 * directly.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
	public class StudyFlowRequestModel
	{
		public StudyFlowRequestModel()
		{
			EmployeeIds = new List<Guid>();
		}

		public IList<Guid> EmployeeIds { get; set; }
		public Guid StudyFlowId { get; set; }
		public bool SortAsc { get; set; }
		public string RequestNumber { get; set; }
		public string ContractNumber { get; set; }
		public DateTime? ContractDate { get; set; }
		public string FullNameContact { get; set; }
		public string AppointmentContact { get; set; }
		public string EmailContact { get; set; }
		public string PhoneNumberContact { get; set; }
	}
}
