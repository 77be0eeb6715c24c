/*
 * Criteria for querying briefing test results. NotEmpty tells callers whether any narrowing
 * criterion was supplied.
 */
using System;
using System.Linq;

namespace Calvanex.Briefing.Domain.Entities
{
    public class BriefingTestResultFilter
    {
        public DateTime? Start { get; set; }

        public DateTime? End { get; set; }

        public String[] WorkerFullNames { get; set; }

        public Int32? SubdivisionId { get; set; }

        public int[] SubdivisionsIds { get; set; }

        public String[] ProfessionNames { get; set; }

        public String[] BriefingNames { get; set; }

        public NotPersisted.BriefingType[] BriefingTypes { get; set; }

        public int[] WorkShiftsIds { get; set; }

        public bool IsPassed { get; set; }

        public bool NotEmpty()
        {
            // True as soon as any criterion is present, and null and empty arrays both count as
            // unset. IsPassed is not checked. For example, a filter with only IsPassed = true
            // returns false, while one with only SubdivisionsIds = {3} returns true.
            return Start.HasValue
                   || End.HasValue
                   || (WorkerFullNames != null && WorkerFullNames.Any())
                   || SubdivisionId.HasValue
                   || (ProfessionNames != null && ProfessionNames.Any())
                   || (BriefingNames != null && BriefingNames.Any())
                   || (BriefingTypes != null && BriefingTypes.Any())
                   || (SubdivisionsIds != null && SubdivisionsIds.Any())
                   || (WorkShiftsIds != null && WorkShiftsIds.Any());
        }
    }
}
