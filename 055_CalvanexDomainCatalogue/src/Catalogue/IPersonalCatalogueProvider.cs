/*
 * Serves employees' personal catalogues: course task lists picked by ids, exam and preparation
 * course sets for an employee or for one profile of theirs, sync courses, and courses mapped to
 * scroll items. Most members return object, so callers must know the concrete shape they get back.
 */
using System;
using System.Collections.Generic;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IPersonalCatalogueProvider
    {
        /// <summary>
        /// params lets callers pass any number of ids, including none.
        /// </summary>
        IEnumerable<CourseTaskItem> GetPersonalCoursesList(params Guid[] ids);
        IEnumerable<CourseTaskItem> GetAllPersonalCoursesList(params Guid[] ids);

        object GetPersonalExamCourses(
            Guid employeeId,
            bool onlyProfilesWithAllPassedPreparationAdditionalEvent
            );

        object GetPersonalPrepareCourses(Guid employeeId);

        /// <summary>
        /// Profile-level overload: it adds a profile id, and its flag carries the preliminary SCORM
        /// exam result instead of the profile filter taken by the employee-wide overload.
        /// </summary>
        object GetPersonalExamCourses(int profileId, Guid employeeId, bool isPreliminaryScormExamPassed);

        object GetPersonalPrepareCourses(
            int profileId,
            Guid employeeId,
            bool isPreliminaryScormExamPassed,
            bool includePreparetionAdditionalEventsInfo
            );

        object GetPersonalCourses(ICollection<Guid> guids);
        object GetPersonalSyncCourses();
        IEnumerable<CatalogueScrollItem> GetMappedPersonalCourses(IEnumerable<Guid> guids);
    }
}
