/*
 * Declares string lookups for the disconnected archive, each taking a filter string. The material
 * and employee lookups are narrowed by group and study-flow id collections, the company lookup by
 * allowed names, and the placement lookup by the filter alone.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories {
	public interface IDisconnectedArchiveLookupRepository {
		IEnumerable<string> LookupMaterials(string filter, ICollection<int> availableGroupIds, ICollection<Guid> availableStudyFlowsIds);

		IEnumerable<string> LookupEmployeeName(string filter, ICollection<int> availableGroupIds, ICollection<Guid> availableStudyFlowsIds);

		IEnumerable<string> LookupEmployeeNumber(string filter, ICollection<int> availableGroupIds, ICollection<Guid> availableStudyFlowsIds);

		IEnumerable<string> LookupCompany(string filter, ICollection<string> allowedCompanieNames);

		IEnumerable<string> LookupPlacement(string filter);
	}
}
