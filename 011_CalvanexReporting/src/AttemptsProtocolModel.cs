/*
 * Carries the filter, sorting and output options for building a protocol over attempts, as a plain
 * settable property bag derived from ProtocolModelBase. Only Attempts is created by the
 * constructor. Every other collection and string stays null until a caller sets it, so code that
 * reads this model must handle null.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
	public class AttemptsProtocolModel : ProtocolModelBase
	{
		public AttemptsProtocolModel()
		{
			// Attempts is the only collection made non-null here, so callers can add to it right
			// after construction, while GroupIds, StudyFlowIds and the other lists still need a
			// null check.
			Attempts = new List<Guid>();
		}

		public IList<Guid> Attempts { get; set; }
		/// <summary>
		/// Nullable, so besides true and false there is a third state, null, in which no pass value
		/// has been set.
		/// </summary>
		public bool? Passed { get; set; }
		public string FullName { get; set; }
		public string Material { get; set; }
		public IList<int> GroupIds { get; set; }
		public IList<int> Profileds { get; set; }
		public IList<int> GroupIdsForUser { get; set; }
		public IList<Guid> StudyFlowIds { get; set; }
		public IList<Guid> StudyFlowIdsForUser { get; set; }
		public DateTime? DateBegin { get; set; }
		public DateTime? DateEnd { get; set; }
		public DateTime? FinishDateBegin { get; set; }
		public DateTime? FinishDateEnd { get; set; }
		public string LastProtocolNumber { get; set; }
		public string StrictProtocolNumber { get; set; }
		public string RegistryNumber { get; set; }
		public bool AllEntities { get; set; }
		public int? RangeBegin { get; set; }
		public int? RangeEnd { get; set; }
		public string EmployeeNumber { get; set; }
		public string EmployeeCompany { get; set; }
		public string EmployeePlacement { get; set; }
		public string CommissionName { get; set; }
		public string AttemptTypes { get; set; }
		public IEnumerable<string> SelectedAttemptTypes { get; set; }
		public string SortColumn { get; set; }
		public bool SortAsc { get; set; }
		public string SnilsValue { get; set; }
		/// <summary>
		/// Формируем протокол 1 или 2 версии
		/// </summary>
		public bool ProtocolIsV2 { get; set; }
		public bool WithoutProtocolNumber { get; set; }
		public Guid OperationId { get; set; }
		public string ProctoringStatusTypes { get; set; }
	}
}
