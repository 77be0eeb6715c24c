/*
 * Holds only settable properties and no logic, so what each value means, and which of them apply
 * together, is decided by the code that reads the model.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
  /// <summary>
  /// The selection and filter of a preparation results protocol (OrlProtocolProviderForPrepareResults,
  /// PrepareResultFilterApplyer), in the form of <see cref="PreparationMonitoringProtocolModel"/>.
  /// </summary>
  public class PrepareResultsProtocolModel
  {
    public ICollection<int> PrepareResults { get; set; }

    public bool AllEntities { get; set; }

    public int RangeBegin { get; set; }

    public int RangeEnd { get; set; }

    public string EmployeeFullName { get; set; }

    public string CompanyName { get; set; }

    public string PlacementName { get; set; }

    public string ProfileName { get; set; }

    public string CourseNameWithCode { get; set; }

    public string ExamArea { get; set; }

    public bool IsUnscheduled { get; set; }

    /// <summary>
    /// StudyFlowIds, GroupIds and AppointmentIds are single strings, unlike the typed lists
    /// GroupIdsForUser and StudyFlowIdsForUser further down.
    /// </summary>
    public string StudyFlowIds { get; set; }

    public string GroupIds { get; set; }

    public string AppointmentIds { get; set; }

    public string SnilsValue { get; set; }

    /// <summary>
    /// Both date bounds are nullable, so either end of the date range can be absent.
    /// </summary>
    public DateTime? DateBegin { get; set; }

    public DateTime? DateEnd { get; set; }

    public IList<int> GroupIdsForUser { get; set; }

    public IList<Guid> StudyFlowIdsForUser { get; set; }
  }
}
