/*
 * Holds the selection and filter input for a preparation monitoring protocol: the chosen ids, or
 * an all-entities flag with a range, plus text filters for employee, company, placement and
 * number, id lists passed as strings, a date window, and group and study-flow restrictions for
 * each user.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
  public class PreparationMonitoringProtocolModel
  {
    public ICollection<int> PreparationMonitoring { get; set; }

    public bool AllEntities { get; set; }

    public int RangeBegin { get; set; }

    public int RangeEnd { get; set; }

    public string EmployeeFullName { get; set; }

    public string CompanyName { get; set; }

    public string PlacementName { get; set; }

    public string StudyFlowIds { get; set; }

    public string GroupIds { get; set; }

    public string AppointmentIds { get; set; }

    public string Number { get; set; }

    public string SnilsValue { get; set; }

    public DateTime? DateBegin { get; set; }

    public DateTime? DateEnd { get; set; }

    public IList<int> GroupIdsForUser { get; set; }

    public IList<Guid> StudyFlowIdsForUser { get; set; }
  }
}
