/*
 * Carries the input for a briefing-results report: the ids of the chosen results, header text such
 * as company, subdivision and instructor, column filters, an optional range, and the sort column
 * and direction.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Reporting
{
	public class BriefingResultsModel
	{
		public BriefingResultsModel()
		{
			// Starts with an empty list so callers can add ids straight away without checking for
			// null.
			BriefingResults = new List<int>();
		}
		
		public ICollection<int> BriefingResults { get; set; }

		public String Company { get; set; }

		public String CompanySubdivisionForBriefing { get; set; }

		public String InstructorName { get; set; }


		public bool AllEntities { get; set; }
		public int? RangeBegin { get; set; }
		public int? RangeEnd { get; set; }
		public String FullNameFilter { get; set; }
		public DateTime? BirthDateFilter { get; set; }
		public String CompanyFilter { get; set; }
		public String SubdivisionFilter { get; set; }
		public String PlacementFilter { get; set; }
		public String AppointmentFilter { get; set; }
		public String NumberFilter { get; set; }
		public DateTime? BriefingStartFilter { get; set; }
		public DateTime? BriefingEndFilter { get; set; }
		public String BriefingNameFilter { get; set; }

		public String SortColumn { get; set; }
		public bool SortAsc { get; set; }
	}
}
