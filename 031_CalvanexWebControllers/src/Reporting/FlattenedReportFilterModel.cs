/*
 * Carries attempt-report filter values as flat, form-bindable properties;
 * SetProtocolNumberToAttempts copies them into repository parameters.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Web.Controllers.Reporting
{
	public class FlattenedReportFilterModel
	{
		/// <summary>
		/// Passed to the repository Update next to the filter as the number to assign, not as a
		/// filter value.
		/// </summary>
		public string ProtocolNumber { get; set; }
		public string FullName { get; set; }
		public string Number { get; set; }
		/// <summary>
		/// Several companies arrive joined by "#*#" and are split into an array; blank means no
		/// company filter.
		/// </summary>
		public string Company { get; set; }
		public string Placement { get; set; }
		/// <summary>
		/// Uses the same "#*#"-joined format as Company.
		/// </summary>
		public string Material { get; set; }
		public DateTime? DateBegin { get; set; }
		public DateTime? DateEnd { get; set; }
		public bool? Passed { get; set; }
		public AttemptTypeFilter AttemptType { get; set; }
		/// <summary>
		/// Converted by CastAttemptTypeViewModelToAttempTypeService; AttemptType is not read in
		/// SetProtocolNumberToAttempts.
		/// </summary>
		public string SelectedAttemptTypes { get; set; }
		public string LastProtocolNumber { get; set; }
		public bool AllEntities { get; set; }
		public int? RangeBegin { get; set; }
		public int? RangeEnd { get; set; }
		public string GroupIds { get; set; }
		public List<int> ProfileIds { get; set; }
		/// <summary>
		/// Blank leaves the sort option null; otherwise it is paired with SortAsc.
		/// </summary>
		public string SortColumn { get; set; }
		public bool SortAsc { get; set; }
		public string SnilsValue { get; set; }
		public string StudyFlowIds { get; set; }
		public bool WithoutProtocolNumber { get; set; }
		public DateTime? FinishDateBegin { get; set; }
		public DateTime? FinishDateEnd { get; set; }
		public string ProctoringStatusTypes { get; set; }
	}
}
