/*
 * Declares tag-based course queries: paths and unique ids for a tag, optionally limited to profile
 * ids, and filters narrowing a profile id set. It also declares existence checks for a tag's or a
 * material's final test, and a next date for an employee's profile.
 */
using System.Collections.Generic;

namespace Calvanex.Domain.Exam.NHibernate.Repositories {
	public interface IDisconnectedCourseByTagRepository {
		IEnumerable<string> GetAllPaths(int tagId);

		/// <summary>
		/// Overload of GetAllPaths that also takes profile ids.
		/// </summary>
		IEnumerable<string> GetAllPaths(int tagId, IEnumerable<int> profilesIds);

		IEnumerable<System.Guid> GetAllUniqueIds(int tagId, IEnumerable<int> profilesIds);

        IEnumerable<int> FilterProfileIdsAssociatedWithTags(IEnumerable<int> profilesIds);

        IEnumerable<int> FilterProfileIdsWithFinalTestByTag(IEnumerable<int> profilesIds);

		Dictionary<int, List<int>> GetProfilesListByProfileWithFinalTestByTag(IEnumerable<int> profilesIds);

		bool IsFinalTestByTagExist(int tagId);

		bool IsMaterialFinalTestByTag(System.Guid materialId);

        IEnumerable<int> GetAssociatedProfiles(int profileId, IEnumerable<int> profilesIds);

        System.DateTime GetNextDateForProfileAccordingFinalTestByTagResult(int profileId, System.Guid employeeId, bool
            doNotInheritIndirectProfiles);
	}
}
